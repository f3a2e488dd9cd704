// Stand-in for the rolling-numbers plug-in (not available here): its label shows the number at once.
using UnityEngine;

public class QbRollingNumbers : MonoBehaviour
{
	public void MoveToTime(float time, long number)
	{
		GetComponent<UILabel>().text = number.ToString();
	}
}
