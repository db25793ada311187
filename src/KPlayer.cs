/*
 * Player component that holds HP and ability flags, scale and the model's visual effects. Awake
 * registers Instance and caches sibling components and the original radius and collider height.
 * Effects are loaded once per name into a shared prefab cache, instantiated under the model, and
 * tracked per player in kFxs so they can be stopped by name. The running and rolling setters
 * re-evaluate whether the run effect should show. startRun puts the player on its track and starts
 * movement; SetPause and SetPauseMove stop it.
 */
using System.Collections;
using UnityEngine;

public class KPlayer : MonoBehaviour
{
	public KPlayerModel playerModelPrefab;
	public float radius = 0.5f;
	[HideInInspector]
	public static KPlayer Instance;
	/// <summary>
	/// How many frames the dog pet trails the player's height.
	/// </summary>
	public const int PLAYER_PATH = 8;
	[HideInInspector]
	public bool hasCloth;
	
	[HideInInspector]
	public int skillUseCount;
	public string playerName = "Roboy2_IN_Lib";
	
	private bool _isRuning = false;
	private bool _isRolling = false;
	
	[HideInInspector]
	public bool isBigger = false;
	[HideInInspector]
	public bool isSpeedUp = false;
	[HideInInspector]
	public bool isFlash = false;
	[HideInInspector]
	public bool isMagnet = false;
	[HideInInspector]
	public bool isOnSkid = false;
	[HideInInspector]
	public bool isIgnoreHole = false;
	[HideInInspector]
	public bool isOnRope = false;
	[HideInInspector]
	public bool isHpSlow = false;

	[HideInInspector]
	public float scale = 1f;
	[HideInInspector]
	public KCharacterPropertyItem playerPro;
	
	/// <summary>
	/// 最大血量
	/// </summary>
	[HideInInspector]
	public float hpMax;
	
	/// <summary>
	/// 血量
	/// </summary>
	[HideInInspector]
	public float hpCur;
	
	/// <summary>
	/// 费血比例
	/// 为0不费血
	/// 为1全费血
	/// 需要在角色属性表内确定费血比例
	/// 当为0是直接扣血
	/// 当为其他数值时，按费血比例造作
	/// </summary>
	[HideInInspector]
	public float hpHitLossRatio;
	
	/// <summary>
	/// 基础每秒费血速度
	/// </summary>
	[HideInInspector]
	public float hpLossPerSecond;
	
	/// <summary>
	/// 角色获得的时间
	/// </summary>
	[HideInInspector]
	public float bounsTime;
	
	/// <summary>
	/// 加速持续时间
	/// </summary>
	[HideInInspector]
	public float speedUpDuration;
	
	/// <summary>
	/// 移动速度
	/// </summary>
	[HideInInspector]
	public float moveSpeed;

	/// <summary>
	/// 玩家的攻击力, 与超级跳所影响的速度相关.
	/// </summary>
	public int power;

	private bool _active = false;
	private float _radius;
	private float _boxColliderSizeY;
	/// <summary>
	/// Prefab cache shared by all players through the static field; kFxs holds only this player's
	/// live instances.
	/// </summary>
	private static Hashtable kFxPrefabs = new Hashtable();
	private Hashtable kFxs = new Hashtable();
	private static GameObject kFxPrefab;
	private static KFx kFx;
	private static Particle particle;	
	public GameObject blackDogPrefab;
	private int _majorState = 0;
	
	[HideInInspector]
	public KPlayerModel kPlayerModel;
	
	[HideInInspector]
	public KPlayerController kPlayerController;
	
	[HideInInspector]
	public BoxCollider boxCollider;
	
	[HideInInspector]
	public KPet kPet;
	
	protected virtual void Awake()
	{
		// The original radius and collider height are captured here so that SetScale always scales
		// from them and repeated calls do not compound.
		Instance = this;
		kPlayerController = GetComponent<KPlayerController>();
		kPlayerModel = GetComponentInChildren<KPlayerModel>();
		boxCollider = GetComponent<BoxCollider>();
		kPet = GetComponentInChildren<KPet>();
		_radius = radius;
		_boxColliderSizeY = boxCollider.size.y;
	}
	
	private Hashtable modules = new Hashtable();
	GameObject fxObject;
	GameObject prefab;
	string curFxName;
	
	/// <summary>
	/// 播放特效
	/// 播放之前先determine下有没有,有的话就隐藏了再播放
	/// </summary>
	public void PlayFX(string name)
	{
		// Stops any live copy of this effect first, so each name has at most one instance.
		StopFX(name);
		if (!kFxPrefabs.ContainsKey(name))
		{
			// Loads from Resources/KPlayerAssets/FX/F_ followed by the name, the first time a name
			// is used.
			kFxPrefab = Resources.Load("KPlayerAssets/FX/F_" + name, typeof(GameObject)) as GameObject;
			kFxPrefabs.Add(name, kFxPrefab);
		}
		fxObject = TransformUtils.Instantiate(kPlayerModel.transform, (GameObject)kFxPrefabs[name]);
		kFx = fxObject.GetComponentInChildren<KFx>();
		kFx.particle.Play();
		kFxs.Add(name, kFx);
	}
	
	/// <summary>
	/// 隐藏特效
	/// </summary>
	public void StopFX(string name)
	{
		// Stops and clears the particles, then destroys the instance and forgets it; an unknown
		// name does nothing.
		if (kFxs.ContainsKey(name))
		{
			((KFx)kFxs[name]).particle.Stop();
			((KFx)kFxs[name]).particle.Clear();
			Destroy(((KFx)kFxs[name]).gameObject);
			kFxs.Remove(name);
		}
	}
	
	/// <summary>
	/// Shows or hides a part of the model, found under its slot (third letter of the name).
	/// </summary>
	public void SetModule(string name, bool active){
		// The looked-up GameObject is cached, so the model path is searched only once per name.
		if (!modules.ContainsKey(name))
			modules.Add(name, kPlayerModel.transform.Find(name.Substring(2, 1) + "/" + name).gameObject);
		((GameObject)modules[name]).SetActive(active);
	}
	
	bool _runFxVisible;
	
	public bool isRooling
	{
		set
		{
			_isRolling = value;
			// Re-applies the last requested visibility so the run effect follows the new rolling
			// state.
			runFxVisible = _runFxVisible;
		}
	}
	
	public bool isRuning
	{
		set
		{
			_isRuning = value;
			kPlayerModel.runSound(value);
			runFxVisible = _runFxVisible;
		}
	}
	
	/// <summary>
	/// 使人物改变动作
	/// 人物有几种状态
	/// 分别对应几种动画
	/// 有时候需要几种状态对应一个动画
	/// 这个状态由外部传进来，动画由内部解释成具体名称
	/// </summary>
	public void PlayAnimation(KPlayerModel.AnimatorState playerState, bool force = false, float type = 0)
	{
		kPlayerModel.PlayAnimation(playerState, force, type);
	}
	
	/// <summary>
	/// Swaps the player's lasting effect for the one named (none when empty).
	/// </summary>
	public void SetPlayerFx(string state)
	{	
		if (curFxName != null)
			StopFX(curFxName);
		// An empty or null state leaves no lasting effect playing.
		curFxName = string.IsNullOrEmpty(state) ? null : state;
		if (curFxName != null)
			PlayFX(curFxName);
	}
	
	public void SetScale(float scale)
	{
		this.scale = scale;
		kPlayerModel.transform.localScale = Vector3.one * scale;
		// Example: original radius 0.5 at scale 2 gives radius 1 and a collider twice its original
		// height.
		radius = _radius * scale;
		Vector3 size = boxCollider.size;
		boxCollider.size = new Vector3(size.x, _boxColliderSizeY * scale, size.z);
	}
	
	/// <summary>
	/// The run effect shows while running and not rolling.
	/// </summary>
	public bool runFxVisible
	{
		set
		{
			_runFxVisible = value;
			string run = FXType.run.ToString();
			// The run effect is started only if it is not already live, so repeated sets do not
			// restart it.
			if (!value || !_isRuning || _isRolling)
				StopFX(run);
			else if (!kFxs.ContainsKey(run))
				PlayFX(run);
		}
	}
	
	/// <summary>
	/// Copies HP, scale and movement settings onto another player under the same parent. That
	/// player's collider is turned off, it takes over this player's testDir, and it is left paused
	/// in Run mode. moveType is assigned directly, so ChangeMoveMode's enabling step does not run
	/// here.
	/// </summary>
	public void cloneControler(KPlayer player)
	{
		player.hpMax = hpMax;
		player.hpCur = hpCur;
		player.hpHitLossRatio = hpHitLossRatio;
		player.hpLossPerSecond = hpLossPerSecond;
		player.bounsTime = bounsTime;
		player.moveSpeed = moveSpeed;
		player.SetScale(scale);
		
		player.transform.parent = gameObject.transform.parent;
		player.kPlayerController.enabled = true;
		player.kPlayerController.boxCollider.enabled = false;
		player.kPlayerController.testDir.SetActiveRecursively(false);
		player.kPlayerController.testDir = kPlayerController.testDir;
		player.kPlayerController.moveType = KPlayerController.MoveType.Run;
		player.kPlayerController.pauseAll = true;
		player.kPlayerController.roatSpeed = kPlayerController.roatSpeed;
		player.kPlayerController.jumpStartSpeed = kPlayerController.jumpStartSpeed;
		player.kPlayerController.rollTime = kPlayerController.rollTime;
		player.kPlayerController.maxFallSpeed = kPlayerController.maxFallSpeed;
		player.kPlayerController.fastGroundSpeed = kPlayerController.fastGroundSpeed;
		player.kPlayerController.changeWaySpeed = kPlayerController.changeWaySpeed;
		player.kPlayerController.sliderHorizontalSpeed = kPlayerController.sliderHorizontalSpeed;
		player.kPlayerController.jumpAirTime = kPlayerController.jumpAirTime;
		player.kPlayerController.upSpeedAddition = kPlayerController.upSpeedAddition;
		player.kPlayerController.gravity = kPlayerController.gravity;
		player.kPlayerController.speed = kPlayerController.speed;
		player.kPlayerController.speedMax = kPlayerController.speedMax;
		player.kPlayerController.ySpeed = kPlayerController.ySpeed;
		player.kPlayerController.kTrackCur = kPlayerController.kTrackCur;
		player.kPlayerController.curTrackIndex = kPlayerController.curTrackIndex;
		player.kPlayerController.way = kPlayerController.way;
		player.kPlayerController.startY = kPlayerController.startY;
		
		player.kPlayerController.shadowPrefab = kPlayerController.shadowPrefab;
	}
	
	public void startRun()
	{
		// Starts at x equal to the game mode's hpPlayer. NextTrack must come before StartWay so
		// the point count is set before StartWay picks the first line.
		transform.position = new Vector3(KIGameMode.Instance.hpPlayer, 0, 0);
		gameObject.SetActiveRecursively(true);
		kPlayerController.ChangeMoveMode(KPlayerController.MoveType.Run, true);
		kPlayerController.pauseAll = false;
		kPlayerController.NextTrack();
		kPlayerController.StartWay();
		// Brings the model's visibility in line with the current Flash state straight away.
		KIGameMode.Instance.updateFlash();
	}
	
	public void SetPause(bool pause){
		// pauseAll also pauses the model; SetPauseMove only stops movement.
		kPlayerController.pauseAll = pause;
		kPlayerModel.SetPause(pause);
	}
	
	/// <summary>
	/// 暂停玩家的移动
	/// </summary>
	public void SetPauseMove(bool pause){
		kPlayerController.SetPause(pause);
	}
	
	private void OnDrawGizmos(){
	}
}
