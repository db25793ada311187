using UnityEngine;

// Player data kept in the shared preferences.
public static class KSpData
{
	public static int PlayerLeaveGameTimes
	{
		get { return PlayerPrefs.GetInt ("PlayerLeaveGameTimes"); }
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
		get { return PlayerPrefs.GetInt ("PlayerNumberOfCriticalOne") == 1; }
		set { PlayerPrefs.SetInt ("PlayerNumberOfCriticalOne", value ? 1 : 0); }
	}
	public static bool PlayerNumberOfCriticalTwo
	{
		get { return PlayerPrefs.GetInt ("PlayerNumberOfCriticalTwo") == 1; }
		set { PlayerPrefs.SetInt ("PlayerNumberOfCriticalTwo", value ? 1 : 0); }
	}
}
