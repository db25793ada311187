/*
 * Reads and writes one integer state in PlayerPrefs under LocalStoreState; it reads 0 until first
 * set.
 */
using UnityEngine;

public static class LocalStoreManager
{
	public static int GetState ()
	{
		return PlayerPrefs.GetInt ("LocalStoreState");
	}

	public static void SetState (int state)
	{
		PlayerPrefs.SetInt ("LocalStoreState", state);
	}
}
