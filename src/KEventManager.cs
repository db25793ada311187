/*
 * Sends any event object to every handler attached to EventFired. When no handler is attached,
 * FireEvent does nothing.
 */
using System;

/// <summary>
/// 游戏事件分发
/// </summary>
public static class KEventManager
{
	public static event Action<object> EventFired;

	public static void FireEvent(object e)
	{
		if (EventFired != null) {
			EventFired(e);
		}
	}
}
