/*
 * Serializable bundle of tween settings that can be edited in the inspector. It covers delay,
 * duration, time scale, loop count and type, easing and update type, which transform channels or
 * camera field of view to animate, and whether the tween plays from the given values.
 */
using System;
using Holoville.HOTween;

public class HoTweenConfig
{
	[Serializable]
	public class TweenParmsConfig
	{
		public string name;
		public float delayTime;
		public float durationTime;
		public float timeScale;
		public int loops;
		public LoopType loopType;
		public bool usePos;
		public bool useRot;
		public bool useScale;
		public EaseType easyTpye;
		public bool useFieldOfView;
		public int fieldOfView;
		public bool isFrom;
		public UpdateType updateType;
	}
}
