/*
 * Holds the Character entries (name, sprite, type), three colors, three string constants and a
 * static instance. Only the first CharacterData to run Awake becomes that instance.
 */
using UnityEngine;

[System.Serializable]
public class Character {

	public string characterName;
	public Sprite sprite;
	public CharacterType type;
}

public class CharacterData : MonoBehaviour {

	public Character[] infos;

	public static CharacterData instance { get; set;}

	public Color normal = new Color(1f, 1f, 1f);
	public Color unique = new Color(1f, 0.76f, 0f);
	public Color legend = new Color(1f, 0f, 0.22f);

	public const string NORMAL = "NORMAL";
	public const string UNIQUE = "UNIQUE";
	public const string LEGEND = "LEGEND";

	private void Awake()
	{
		if (instance == null)
		{
			instance  = this.GetComponent <CharacterData>();
		}
	}
}
