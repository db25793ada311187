/*
 * Holds inspector-set tween settings and sequences, and registers itself as a static singleton. To
 * play a named animation, it activates its own GameObject and adds a KAnimationEffect component if
 * one is missing. It then hands that component the matching settings and a target component.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public partial class KAnimationEffectConfig : MonoBehaviour
{
    public static KAnimationEffectConfig Instance = null;
    public AnimationParameters[] animations;
    public AnimationSequence[] sequences;

    [Serializable]
    public class AnimationParameters
    {
        public string animationName;
        public float delayTime;
        public float durationTime;
        public float timeScale;
        public int loops;
        public UpdateType updateType;
        public LoopType loopType;
        public bool usePos;
        public bool useRot;
        public bool useScale;
        public bool useAlpha;
        public float alpha;
        public bool useColor;
        public EaseType easyTpye;
		public bool isFrom;
		public bool isRelative;
    }
    [Serializable]
    public class AnimationSequence
    {
        public string sequenceName;
        public int loops;
        public LoopType loopType;
        public string[] anims;
    }


    /// <summary>
    /// If no entry has this name, GetAnimationByName returns null and that null is passed on to
    /// PlayAnim.
    /// </summary>
    public void StartAnimationByName(string name, Component c)
    {
        gameObject.SetActive(true);
        var anim = gameObject.GetComponent<KAnimationEffect>();
        if (anim == null)
            anim = gameObject.AddComponent<KAnimationEffect>();
        anim.PlayAnim(GetAnimationByName(name), c);
    }

    public AnimationParameters GetAnimationByName(string name)
    {
        // Array.Find returns the first entry whose name matches exactly, so a later entry with a
        // duplicate name is never used.
        return Array.Find(animations, a => a.animationName == name);
    }

   


    void Awake()
    {
		// When a second instance wakes, Instance keeps pointing at the first one that registered.
		if(Instance != null){
			Debug.LogErrorFormat("Tried to Awake but I'm already alive! I'm {0}", gameObject.name);
			return;
		}
		Instance = this;
    }

    void Start()
    {
        if (Instance != null && Instance != this)
        {
            Debug.LogErrorFormat("Tried to Start but I'm already alive! I'm {0}", gameObject.name);
            return;
        }
        Instance = this;
    }
}
