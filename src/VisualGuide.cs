/*
 * One step of a guide sequence. An ObscuredPrefs int under prefName holds the current step, and
 * this object is shown only while that value equals sequence. doneGuide runs onDone, moves the
 * stored step to sequence + 1 and hides this object, so the guide with the next sequence can show.
 */
using UnityEngine;

public class VisualGuide : MonoBehaviour {

	public int sequence;
	public string prefName;
	private bool isTimingToShow;
	public bool showOnAwake;
	public EventDelegate onDone;

	void Awake()
	{
		//if we do not have pref that saved
		if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(prefName))
		{
			// A missing step starts at 0, so the guide with sequence 0 shows first.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(prefName, 0);
		}
			
		isTimingToShow = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(prefName).Equals(sequence)? true : false;

		if (showOnAwake)
		{
			show();
		}
		else
			hide();
	}

	void OnEnable()
	{
		//if we do not have pref that saved
		if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(prefName))
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(prefName, 0);
		}
		// With showOnAwake set, it checks the pref again; otherwise it hides only when the last
		// check said no.
		if (showOnAwake)
		{
			show();
		}
		else if (!isTimingToShow)
			hide();
	}

	private void hide()
	{
		this.gameObject.SetActive(false);
	}

	public void show()
	{
		isTimingToShow = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(prefName).Equals(sequence)? true : false;

		if (isTimingToShow)
		{
			this.gameObject.SetActive(true);
		}
		else
			hide();
	}

	public void doneGuide()
	{
		isTimingToShow = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(prefName).Equals(sequence)? true : false;

		// Does nothing unless this is the current step, so repeat calls do not skip steps.
		if (isTimingToShow)
		{
			if (onDone != null)
				onDone.Execute();
			isTimingToShow = false;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(prefName, sequence + 1);
			hide();
		}
	}
}
