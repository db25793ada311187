/*
 * Plays HOTween animations on a component, either one at a time or as a chain of named animations
 * looked up in the config singleton. Each animation becomes a tween on the target's transform.
 * When alpha or colour is enabled, a second tween runs on the component itself. Completion events
 * pass the animation or sequence name to the static callback.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections.Generic;


public class KAnimationEffect : MonoBehaviour 
{
	/// <summary>
	/// Static hook for any listener, passing a string that identifies the finished animation.
	/// </summary>
	public static Action<string> OnAnimationCompleted;

    public void PlayAnim(KAnimationEffectConfig.AnimationParameters ap, Component c)
	{
		Tweens(ap, c);
	}
		
	public void PlaySequence(KAnimationEffectConfig.AnimationSequence s, Component c)
	{
		var sequence = new Sequence(new SequenceParms().Loops(s.loops, s.loopType).OnComplete(CompleteAnimation, s.sequenceName));
		foreach (var name in s.anims)
		{
			// Each animation is inserted at the sequence's current length, so the named animations
			// play back to back instead of overlapping.
			float start = sequence.duration;
			foreach (var t in Tweens(KAnimationEffectConfig.Instance.GetAnimationByName(name), c))
				sequence.Insert(start, t);
		}
		sequence.Play();
	}

	// c's transform goes to this object's local position, rotation and scale; c's alpha or colour alpha to ap.alpha
	List<Tweener> Tweens(KAnimationEffectConfig.AnimationParameters ap, Component c)
	{
		var tweens = new List<Tweener>();
		// Only the transform tween carries the completion callback, so listeners hear the name
		// once even when a second tween runs.
		var p = Parms(ap).OnComplete(CompleteAnimation, ap.animationName);
		if (ap.usePos) p.Prop("localPosition", transform.localPosition, ap.isRelative);
		if (ap.useRot) p.Prop("localRotation", transform.localRotation, ap.isRelative);
		if (ap.useScale) p.Prop("localScale", transform.localScale, ap.isRelative);
		tweens.Add(Tween(c.transform, ap, p));
		if (ap.useAlpha || ap.useColor)
		{
			p = Parms(ap);
			if (ap.useAlpha) p.Prop("alpha", ap.alpha, ap.isRelative);
			if (ap.useColor)
			{
				// The colour is read by reflection, so c needs a public Color property named
				// "color". Only its alpha is replaced, and the RGB values stay as they are.
				var color = (Color)c.GetType().GetProperty("color").GetValue(c, null);
				color.a = ap.alpha;
				p.Prop("color", color, ap.isRelative);
			}
			tweens.Add(Tween(c, ap, p));
		}
		return tweens;
	}

	static TweenParms Parms(KAnimationEffectConfig.AnimationParameters ap)
	{
		return new TweenParms().Delay(ap.delayTime).TimeScale(ap.timeScale).Loops(ap.loops, ap.loopType).Ease(ap.easyTpye).UpdateType(ap.updateType);
	}

	static Tweener Tween(object target, KAnimationEffectConfig.AnimationParameters ap, TweenParms p)
	{
		return ap.isFrom ? HOTween.From(target, ap.durationTime, p) : HOTween.To(target, ap.durationTime, p);
	}

	void CompleteAnimation(TweenEvent e){
		if (OnAnimationCompleted != null)
			OnAnimationCompleted((string)e.parms[0]);
	}


}
