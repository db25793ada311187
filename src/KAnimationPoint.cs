/*
 * Forwards animation-event calls to static subscribers: FootDown passes the component itself, and
 * HideBun passes the fixed tag "HideBun".
 */
using System;
using UnityEngine;

public class KAnimationPoint : MonoBehaviour 
{
	public static event Action<KAnimationPoint> AnimationPointEvent;
	public static event Action<string> AnimationPointTypeEvent;

    public void FootDown()
    {
        // Raised only when at least one handler is attached; with none the call does nothing.
        if (AnimationPointEvent != null) {     
            AnimationPointEvent(this);
        }
	}

    public void HideBun()
    {
        if (AnimationPointTypeEvent != null)
        {
            AnimationPointTypeEvent("HideBun");
        }
    }
}
