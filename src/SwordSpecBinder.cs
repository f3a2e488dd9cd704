/*
 * Fills shop labels for one sword from SwordItemInfo when the object starts.
 * SwordItemInfo.instance must already be set, as it is dereferenced here.
 */
using UnityEngine;

public class SwordSpecBinder : MonoBehaviour {

    public int swordIndex;
    public UILabel swordName, length, degree, description, price;

	void Start ()
    {
        swordName.text = SwordItemInfo.instance.swords[swordIndex].name;
        // Length gets an "m" suffix and degree a degree sign, e.g. 1.5 becomes "1.5m".
        length.text = SwordItemInfo.instance.swords[swordIndex].length + "m";
        degree.text = SwordItemInfo.instance.swords[swordIndex].degree + "˚";
        // Price and description are written only when positive or non-empty, so otherwise the
        // labels keep their existing text.
        if(SwordItemInfo.instance.swords[swordIndex].price>0)
            price.text = SwordItemInfo.instance.swords[swordIndex].price.ToString();
        if(!string.IsNullOrEmpty(SwordItemInfo.instance.swords[swordIndex].des))
            description.text = SwordItemInfo.instance.swords[swordIndex].des;
	}
}
