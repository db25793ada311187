/*
 * PlayerPrefs properties, one key per property, each key spelled like the property's name. Bools
 * are written as 1 or 0, and setter-only properties are written but never read back through this
 * class. Reading a key that was never set gives 0.
 */
using UnityEngine;

// Player data kept in the shared preferences.
public static class KSpData
{
	public static int PlayerLeaveGameTimes
	{
		set { PlayerPrefs.SetInt ("PlayerLeaveGameTimes", value); }
	}
	public static float SetPlayerData
	{
		get { return PlayerPrefs.GetFloat ("SetPlayerData"); }
		set { PlayerPrefs.SetFloat ("SetPlayerData", value); }
	}
	public static int PlayerCrimsonTimes
	{
		get { return PlayerPrefs.GetInt ("PlayerCrimsonTimes"); }
		set { PlayerPrefs.SetInt ("PlayerCrimsonTimes", value); }
	}
	public static bool PlayerNumberOfCriticalOne
	{
		set { PlayerPrefs.SetInt ("PlayerNumberOfCriticalOne", value ? 1 : 0); }
	}
	public static bool PlayerNumberOfCriticalTwo
	{
		set { PlayerPrefs.SetInt ("PlayerNumberOfCriticalTwo", value ? 1 : 0); }
	}
}
