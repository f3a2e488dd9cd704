// Stand-in for the billing service (not rebuilt): it answers unpaid. A purchase prints that it did
// not complete and its reward never runs; restoring finds nothing. The scene fills the product list.
using UnityEngine;

public class IapManager : MonoBehaviour
{
	[System.Serializable]
	public class Product
	{
		public string id;
	}

	public static IapManager Instance { get; set; }

	public Product[] android;

	void Awake()
	{
		Instance = this;
	}

	public virtual void buy(int index, EventDelegate onPurchased, bool consumable)
	{
		Host.Print("purchase " + android[index].id + ": not completed");
	}

	public void RestorePurchases()
	{
		Host.Print("restore purchases: nothing to restore");
	}
}
