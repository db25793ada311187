// Stand-in for the UMeng analytics SDK (UMengProcessor): reported clicks and events are printed to the console.
using System.Collections;
using UnityEngine;

public static class UMengProcessor
{
	public static void ReportClick(string eventId, string value)
	{
		Debug.Log("UMeng click " + eventId + " " + value);
	}

	public static void ReportEvent(string eventId, IDictionary attributes)
	{
		Debug.Log("UMeng event " + eventId + " (" + attributes.Count + " attributes)");
	}
}
