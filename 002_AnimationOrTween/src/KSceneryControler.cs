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
	}
	
	void OnEnable () {
	}
	
	void FixedUpdate () {
	}
	
	void Update () {
	}
}
