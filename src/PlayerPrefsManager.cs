/*
 * Stores the selected pet id as a string, which reads "0" when none was saved, and the first-login
 * flag as 1 or 0.
 */
using UnityEngine;


public static class PlayerPrefsManager
{
	public static void SetSelectPet(string petID)
	{
		PlayerPrefs.SetString("petSelectID", petID);
	}

	public static string GetSelectPet()
	{
		return PlayerPrefs.GetString("petSelectID", "0");
	}

	public static void SetIsFirstLoginTrueOrFalse(bool isFirst)
	{
		PlayerPrefs.SetInt("isFirstLogin", isFirst ? 1 : 0);
	}
}
