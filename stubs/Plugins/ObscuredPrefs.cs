// Stand-in for the anti-cheat plug-in's obscured prefs (not available here): values are kept in
// PlayerPrefs as they are; obscuring is not rebuilt. PlayerPrefs has no long, so a long is kept as
// its digits.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

		public static long GetLong(string key, long defaultValue = 0)
		{
			return long.TryParse(PlayerPrefs.GetString(key), out long value) ? value : defaultValue;
		}

		public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString()); }
	}
}
