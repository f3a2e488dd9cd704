/*
 * Shows a repeating countdown of timeSec seconds, measured from a pivot time saved in PlayerPrefs
 * as the string of a DateTime binary value. When a period has passed, the pivot moves to now and
 * onMeetZero runs. displayTime does nothing until Start has loaded the pivot.
 */
using UnityEngine;

/**
 * Manage Time Down
 */
public class TimeCountDown : MonoBehaviour 
{
	public UILabel display;
	public int timeSec;
	public EventDelegate onMeetZero;
	private System.DateTime oldDate;
	private System.DateTime currentDate;
	private System.TimeSpan difference;
	private bool isInit = false;
	const string PREF_PIVOT_TIME = "pivotTime";
	const string DEFAULT_TIME = "0";

	void Start()
	{
		Debug.Log ("init timer");
		if (!PlayerPrefs.HasKey (PREF_PIVOT_TIME))
		{
			// A missing pivot is stored as "0". DateTime.FromBinary(0) is the earliest DateTime,
			// so the first display sees a long elapsed time and resets.
			PlayerPrefs.SetString (PREF_PIVOT_TIME, DEFAULT_TIME);
		}
		string temp = PlayerPrefs.GetString (PREF_PIVOT_TIME);

		long temp2 = System.Convert.ToInt64 (temp);
		oldDate = System.DateTime.FromBinary (temp2);
		isInit = true;
		displayTime ();
	}
	public void displayTime()
	{	
		if (!isInit)
			return;
		
		ifCountDownMeetZeroThenReset();

		int totalDiffSec = (int)difference.TotalSeconds;
		// Remaining seconds; the hour, minute and second split below works on this total.
		int countDown = timeSec - totalDiffSec;

		// Example: 3725 gives hour 1, minu 2, sece 5, shown as "01:02:05".
		int hour = countDown / 3600;
		int minu = (countDown - (hour*3600)) / 60;
		int sece = countDown - (minu*60) - (hour * 3600);
		display.text = hour.ToString("D2") + ":" + minu.ToString("D2") +":" + sece.ToString("D2");
	}

	void ifCountDownMeetZeroThenReset()
	{
		currentDate = System.DateTime.Now;
		difference = currentDate.Subtract(oldDate);
		if (difference.TotalHours >= timeSec/3600)
		{
			// Resets before onMeetZero runs, so the handler sees a fresh pivot.
			reset();
			if (onMeetZero != null)
				onMeetZero.Execute();
		}
	}

	public void reset()
	{
		// Saves now as the new pivot and zeroes difference, so the display shows the full timeSec
		// again.
		long temp = System.DateTime.Now.ToBinary();
		PlayerPrefs.SetString (PREF_PIVOT_TIME, temp.ToString()); 
		oldDate = System.DateTime.FromBinary (temp);
		difference = System.TimeSpan.Zero;
	}
}
