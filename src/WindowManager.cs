/*
 * Scene-wide window switcher: the first instance becomes the static instance, and each integer
 * constant selects one window object to show, hide or test; show hides all first, so at most one
 * of these windows is open afterwards.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour {
	public GameObject tutorialWindow;
	public GameObject continueWindow;
	public GameObject resultWindow;
	public GameObject pauseWindow;
	public GameObject creditWindow;
	public GameObject nextStageWindow;
	public GameObject storeWindow;
	public GameObject lifeWindow;
	public GameObject gachaWindow;

	/// <summary>
	/// Adding a window needs a field, a constant, and a case in show, isShowing and hide, plus a
	/// check in hideAll.
	/// </summary>
	public const int TUTORIAL = 1;
	public const int CONTINUE = 2;
	public const int RESULT = 3;
	public const int PAUSE = 4;
	public const int CREDIT = 5;
	public const int NEXT_STAGE = 6;
	public const int STORE = 7;
	public const int LIFE = 8;
	public const int GACHA = 9;

	public static WindowManager instance{ get; set;}
	/// <summary>
	/// A second WindowManager does not replace the registered one.
	/// </summary>
	void Awake(){
		if(instance == null){
			instance = GetComponent<WindowManager>();
		}
	}

	/// <summary>
	/// An id with no case leaves every window hidden.
	/// </summary>
	public void show(int windowId){
		hideAll ();
		switch(windowId){
		case TUTORIAL:
			tutorialWindow.SetActive(true);
			break;
		case CONTINUE:
			continueWindow.SetActive(true);
			break;
		case RESULT:
			resultWindow.SetActive(true);
			break;
		case PAUSE:
			pauseWindow.SetActive(true);
			break;
		case CREDIT:
			creditWindow.SetActive(true);
			break;
		case NEXT_STAGE:
			nextStageWindow.SetActive(true);
			break;
		case STORE:
			storeWindow.SetActive(true);
			break;
		case LIFE:
			lifeWindow.SetActive(true);
			break;
		case GACHA:
			gachaWindow.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Reads activeSelf, so a window under an inactive parent still counts as showing.
	/// </summary>
	public bool isShowing(int windowId){
		switch(windowId){
		case TUTORIAL:
			return tutorialWindow.activeSelf;
		case CONTINUE:
			return continueWindow.activeSelf;
		case RESULT:
			return resultWindow.activeSelf;
		case PAUSE:
			return pauseWindow.activeSelf;
		case CREDIT:
			return creditWindow.activeSelf;
		case NEXT_STAGE:
			return nextStageWindow.activeSelf;
		case STORE:
			return storeWindow.activeSelf;
		case LIFE:
			return lifeWindow.activeSelf;
		case GACHA:
			return gachaWindow.activeSelf;
		}
		// Unknown ids report false.
		return false;
	}

	/// <summary>
	/// Hides only the given window; others keep their state, and an unknown id does nothing.
	/// </summary>
	public void hide(int windowId){
		switch(windowId){
		case TUTORIAL:
			tutorialWindow.SetActive(false);
			break;
		case CONTINUE:
			continueWindow.SetActive(false);
			break;
		case RESULT:
			resultWindow.SetActive(false);
			break;
		case PAUSE:
			pauseWindow.SetActive(false);
			break;
		case CREDIT:
			creditWindow.SetActive(false);
			break;
		case NEXT_STAGE:
			nextStageWindow.SetActive(false);
			break;
		case STORE:
			storeWindow.SetActive(false);
			break;
		case LIFE:
			lifeWindow.SetActive(false);
			break;
		case GACHA:
			gachaWindow.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Each window field is null-checked, so a scene may leave some unassigned.
	/// </summary>
	public void hideAll(){
		if (tutorialWindow != null) {
			tutorialWindow.SetActive(false);			
		}
		if (continueWindow != null) {
			continueWindow.SetActive(false);
		}
		if (resultWindow != null) {
			resultWindow.SetActive(false);
		}
		if (pauseWindow != null) {
			pauseWindow.SetActive(false);
		}
		if (creditWindow != null) {
			creditWindow.SetActive(false);
		}
		if (nextStageWindow != null) {
			nextStageWindow.SetActive(false);
		}
		if (storeWindow != null) {
			storeWindow.SetActive(false);
		}
		if (lifeWindow != null) {
			lifeWindow.SetActive(false);
		}
		if (gachaWindow != null) {
			gachaWindow.SetActive(false);
		}
	}
}
