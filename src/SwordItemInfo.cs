/*
 * Holds the per-sword data table, indexed by sword index, and publishes it through a static
 * instance.
 */
using UnityEngine;

public class SwordItemInfo : ItemInfo
{
    public static SwordItemInfo instance {
        get;
        set;
    }

    public SwordInfo[] swords;

    /// <summary>
    /// Serializable so the swords array can be filled in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct SwordInfo
    {
        public string name;
        public float length;
        public int degree;
        public string des;
        public int price;
        /// <summary>
        /// Any value above zero switches on the matching passive in Sword.
        /// </summary>
        public float health,attack;
        public float skillInterval;
    }

    void Awake()
    {
        // The instance is set only when no GameManager exists at Awake.
        if (GameManager.instance == null)
        {
            instance = this;
        }
    }
}
