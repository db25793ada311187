using UnityEngine;
using Holoville.HOTween;
using System;


public class KAnimationEffect : MonoBehaviour 
{
	/// <summary>
	/// Static hook for any listener, passing a string that identifies the finished animation.
	/// </summary>
	public static Action<string> OnAnimationCompleted;

    public void PlayAnim(KAnimationEffectConfig.AnimationParameters ap, Component c)
	{
	}
		
	public void PlaySequence(KAnimationEffectConfig.AnimationSequence s, Component c)
	{
	}

	void CompleteAnimation(TweenEvent e){
	}


}
