/*
 * Runs the queued delegates in jobList from the front, either all at once or one per interval in a
 * coroutine, removing each after it runs. The static instance is set to the last Batcher to run
 * Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Batcher : MonoBehaviour {

	public List<EventDelegate> jobList = new List<EventDelegate> ();
	public static Batcher instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// An empty queue returns at once; an interval of exactly zero runs every job in this frame.
	/// </summary>
	public void doBatchJob(float interval = 0f)
	{
		if (jobList.Count.Equals (0))
			return;

		if (interval.Equals (0f))
		{
			doBatchJobWithNoInterval ();
		}
		else
		{
			// Passes the job count as it is now, so only that many jobs run; jobs added later stay
			// queued for a later call.
			StartCoroutine (doBatchJobWithInterval (interval, jobList.Count));
		}
	}

	private void doBatchJobWithNoInterval()
	{
		// The loop tests Count each time, so jobs added while others run are also run in this
		// call.
		while (jobList.Count > 0) 
		{ 
			jobList [0].Execute ();
			jobList.RemoveAt (0);
		}
	}

	private IEnumerator doBatchJobWithInterval(float interval, int countOfJob)
	{
		WaitForSeconds waitInterval = new WaitForSeconds (interval);

		while (countOfJob > 0)
		{
			countOfJob--;
			jobList [0].Execute (); //doJob
			jobList.RemoveAt (0);
			yield return waitInterval;
		}
	}
}
