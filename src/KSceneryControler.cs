/*
 * Waits until the run distance passes startDistence, then plays its animation and shout sound once
 * and moves right at moveSpeed units per second. Re-enabling the object resets it to wait again.
 */
using UnityEngine;

/// <summary>
/// 场景控制器
/// </summary>
public class KSceneryControler : MonoBehaviour {
	
	public string animationName;
	private Animation _animation;
	
	private bool isMoveAble;
	private bool isMoveStart;
	/// <summary>
	/// Movement starts once the run passes this distance.
	/// </summary>
	public float startDistence;
	public float moveSpeed;
	
	public KFx shoutSoundFx;
	
	// Use this for initialization
	void Awake () {
		this._animation = GetComponent<Animation>();
	}
	
	void OnEnable () {
		this.isMoveAble = false;
		this.isMoveStart = false;
	}
	
	void FixedUpdate () {
		if (!this.isMoveAble) {
			return;
		}
		if (!this.isMoveStart) {
			this.isMoveStart = true;
			if (this._animation != null) {
				this._animation.Play(this.animationName);
			}
			if (this.shoutSoundFx != null) {
				this.shoutSoundFx.particle.Play();
			}
		}
		this.transform.position += Vector3.right * (this.moveSpeed * Time.deltaTime);
	}
	
	void Update () {
		// Update only arms the movement; FixedUpdate starts it and moves the object from its next
		// step.
		if (!this.isMoveAble && KIGameMode.Instance != null && KIGameMode.Instance.moveDistence > this.startDistence) {
			this.isMoveAble = true;
		}
	}
}
