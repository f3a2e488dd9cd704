/*
 * Shows a sword's owned and selected state on its selector entry, and reacts to select attempts.
 * Ownership and current-selection checks come from CharacterSelector.
 */
using UnityEngine;

public class SwordSelector : CharacterSelector
{
    public GameObject[] lockIcon;
    public GameObject selectBalloon;
	public GameObject selectLight;
    public UILabel description;
    
    public override void update()
    {
        // Every lock icon is shown when the sword is not owned and hidden when it is.
        for(int i=0;i<lockIcon.Length;i++)
        {
            lockIcon[i].SetActive(!isHave());
        }

        selectBalloon.SetActive(isThisCurrentCharacter());
		selectLight.SetActive(isThisCurrentCharacter());

        // Unowned swords show their description at 0.3 alpha; owned ones at full opacity.
        if(!isHave())
        {
            description.alpha = 0.3f;
        }
        else
        {
            description.alpha = 1;
        }
    }

    protected override void onSelectSuccess()
    {
        // Marks this entry as chosen right away and plays the change sound.
        selectBalloon.SetActive(true);
		selectLight.SetActive(true);

		SoundManager.instance.playEffect("changeSword");
    }

    protected override void onSelectFail()
    {
        ToastMessenger.instance.toast("Don't have", " ");
    }
}
