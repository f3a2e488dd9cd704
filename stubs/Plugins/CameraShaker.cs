// Stand-in for the EZCameraShake plug-in (not available here): a shake only prints what it is asked.
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker
	{
		public static readonly CameraShaker Instance = new CameraShaker();

		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			Host.Print("camera shake: " + magnitude);
		}
	}
}
