/*
 * Offers a one-time sword purchase whose tier is rolled each time the object is enabled. The
 * rolled index sets the colours and price, and onClick spends coins if the player has enough.
 */
using UnityEngine;

public class SwordGacha : MonoBehaviour {

    public UISprite lightning;
    public UIButton sword;
    public UISprite labelBG;

    public string[] price;
    public UILabel priceLabel;

    public GachaEventHandler eventHandler;

    
	public Color[] color;

    int currPrice;


	void OnEnable()
    {
        // Weights for the roll; color and price need an entry for every index it can return.
        float[] percent = { 60, 30,10 };
        int index = TanUtil.indexOfGacha(percent);

        lightning.color = color[index];
        sword.defaultColor = color[index];
        sword.disabledColor = color[index];
        labelBG.color = color[index];
        priceLabel.text = price[index];
        // price strings must be plain integers, or int.Parse throws a FormatException.
        currPrice = int.Parse(price[index]);
    }

    public void onClick()
    {
        long leftCoin = PrefManager.instance.getLongValue("coin");
        // The price is charged only when the balance covers it fully; otherwise a toast is shown
        // and nothing changes.
        if (leftCoin >= currPrice )
        {
            PrefManager.instance.subtractLongValue("coin",currPrice);
            eventHandler.onGachaGet();
        }
        else
        {
            ToastMessenger.instance.toast("Not enough shuriken!", " ");
        }
    }
}
