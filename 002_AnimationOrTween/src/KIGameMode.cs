using UnityEngine;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

/// <summary>
/// Base game-mode class; a single shared Instance is read by KPlayer.startRun for the spawn X and
/// flash update.
/// </summary>
public class KIGameMode{

	/// <summary>
	/// 游戏模式类型
	/// </summary>
	public enum GameModeType{
		Relay,
	}
	
	/// <summary>
	/// 游戏结束类型
	/// </summary>
	public enum GameOverType{
		Delay,
		Time,
		Wall,
		Car,
		Hole,
		HP,
		Must,
		Hit,
	}
	
	/// <summary>
	/// 跳过小游戏条件类型
	/// </summary>
	public enum SkillCondition{	
		/// <summary>
		/// The Dead_* entries mirror the Wall, Car, Hole and HP values of GameOverType.
		/// </summary>
		Dead_HP,		//进入死亡流程
		Dead_Wall,		//进入死亡流程
		Dead_Car,		//进入死亡流程
		Dead_Hole,		//进入死亡流程
		
		Collect,		//收集金币
		ExitMiniGame,	//离开小游戏
		Recover,		//回到铁轨线
		Time,			//持续时间
		
		None,			//不认条件
	}
	
	/// <summary>
	/// skill包含了玩家和宠物的所有技能.
	/// </summary>
	public enum SkillEffectName{
		//全部技能
		Magnet,		//磁石
		BigJump,	//超级跳跃
		Bigger,		//变大
		SpeedUp,	//加速
		SpeedUpOnly,//单纯的加速
		Flash,		//闪现
		IgnoreHole,	//忽视坑
		SpringJump,	//弹簧跳(扳手志愿专用)
		
		//宠物技能
		PetSkill_Bigger_1,		//变大, 持续时间多1秒
		PetSkill_Bigger_2,		//变大, 持续时间多2秒
		PetSkill_SpeedUp_1,		//加速, 持续时间多1秒
		PetSkill_SpeedUp_2,		//加速, 持续时间多2秒
		PetSkill_Magnet_1,		//磁石, 持续时间多1秒
		PetSkill_Magnet_2,		//磁石, 持续时间多2秒
		PetSkill_BonusStar_1,	//星星, 持续时间多1秒
		PetSkill_BonusStar_2,	//星星, 持续时间多2秒
		PetSkill_BonusStarToCoin_1, //星星换钱, 数目比率为1.1
		PetSkill_BonusStarToCoin_2, //星星换钱, 数目比率为1.2
		PetSkill_BonusTimeFontRandom_1, //BonusTimeFont变动, 速度随机 宠物等级1
		PetSkill_BonusTimeFontRandom_2, //BonusTimeFont变动, 速度随机 宠物等级2
		PetSkill_BonusTimeFontRandom_3, //BonusTimeFont变动, 速度随机 宠物等级3
		PetSkill_BonusTimeFontAbs_1, //BonusTimeFont变动, 时间替换 宠物等级1
		PetSkill_BonusTimeFontAbs_2, //BonusTimeFont变动, 时间替换 宠物等级2
		PetSkill_BonusTimeFontAbs_3, //BonusTimeFont变动, 时间替换 宠物等级3
		
		//玩家技能
		PlayerSkill_Skid,		//圆圈玩家 -> 是否有迈步的状态
		PlayerSkill_BlackDog1,	//圆圈玩家 -> 会有小狗效果1
		PlayerSkill_BlackDog2,	//圆圈玩家 -> 会有小狗效果2
		PlayerSkill_Magnet,		//圆圈玩家 -> 会有吸铁草坪
		PlayerSkill_Revive,		//复活玩家
		
		//小游戏
		MiniGame_BonusTime,	//小游戏 -> 加时
	}
	
	/// <summary>
	/// Base timer entry; type and time are kept per item in timerItems.
	/// </summary>
	public class TimerItem{
		public int type;
		public float time;
	}
	/// <summary>
	/// Timer entry that also holds the particle prefab and the spawned instance.
	/// </summary>
	public class TimerItemParticle : TimerItem{
		public KFx prefab;
		public KFx obj;
	}
	/// <summary>
	/// Timer entry that ties a countdown to one skill effect.
	/// </summary>
	public class TimerItemSkillEffect : TimerItem{
		public SkillEffectName skillEffectName;
	}
	
	public static KIGameMode Instance = null;
	public float hpPlayer = 0;
	public float checkPoint = 0;
	public float moveDistence = 0;
	public bool isInGame = false;
	public bool isGameOverStart = false;
	public bool isGameOver = false;
	public bool isReviveStart = false;
	
	//禁止效果
	public bool biggerDisable = false;
	public bool speedUpDisable = false;
	
	//是否暂停HP
	public bool pauseHP = false;
	
	private string str;
	
public virtual void setEnable(bool value){
}
	/// <summary>
	/// Keyed by the effect, so one particle object has at most one timer entry.
	/// </summary>
	private Dictionary<KFx, TimerItemParticle> particleSystems = new Dictionary<KFx, TimerItemParticle>();
	/// <summary>
	/// Keyed by effect name, so each skill effect has at most one live timer at a time.
	/// </summary>
	private Dictionary<SkillEffectName, TimerItemSkillEffect> skillEffects = new Dictionary<SkillEffectName, TimerItemSkillEffect>();
	private KFx partileSystem;
	private List<TimerItem> timerItems = new List<TimerItem>();
	private TimerItem timerItem;
	private int timerItemI;
	private TimerItemParticle timerItemParticle;
	private TimerItemSkillEffect timerItemSkillEffect;

	/// <summary>
	/// Raised with true or false as HP drain slows or resumes; subscribers must unsubscribe to
	/// avoid holding references.
	/// </summary>
	public static event Action<bool> HPSlowEvent;

public virtual void startMode(){
}
public virtual void BackFromMiniGame(){
}

	/// <summary>
	/// 触发游戏结束
	/// </summary>
	public virtual void StartGameOver(GameOverType gameOverType){
		// The die event fires before GameOver so listeners see the death before any game-over
		// handling runs.
		KEventManager.FireEvent(new KEvent.OnPlayerDiePro());
		
		// StartGameOver always passes straight through to GameOver with the same type; overrides
		// of GameOver see every death cause.
		GameOver(gameOverType);
	}
	
	/// <summary>
	/// 播放死亡动画完成
	/// </summary>
public virtual void OnPlayerAnimationComplete(string animName){
}
	
	/// <summary>
	/// 游戏结束
	/// </summary>
public virtual void GameOver(GameOverType gameOverType){
}
	
public virtual void PauseGame(bool pausePlayer = true, bool pauseCamera = true){
}
public virtual void PlayGame(){
}
	/// <summary>
	/// 退出游戏
	/// </summary>
public virtual void ExitGame(){
}
	
	
	/// <summary>
	/// 强制打断游戏
	/// </summary>
public virtual void BreakGame(){
}
	
	/// <summary>
	/// 继续游戏
	/// </summary>
public virtual void CancelGameOver(){
}
	
	//HP相关
	public int state = 0;
	/// <summary>
	/// Total and current checkpoint timing, kept protected for subclasses that drive the HP flow.
	/// </summary>
	protected float timeCheckPointTotal = 0;
	protected float timeCheckPointCur = 0;
	private int countFrameToFlash = 0;
	private bool isFlashNone = false;
	protected string targetCameraState;
	protected string cameraState;
	
	public bool speedDouble = false;		//速度加倍.
	
	//血量转为速度
	public float jumpSpeedAddOnce = 0;
	
	/// <summary>
	/// 减少HP
	/// </summary>
protected virtual void ReduceHP(KPlayer player){
}
	
	/// <summary>
	/// 伤害HP
	/// </summary>
protected virtual void DamageHP(KPlayer player){
}
	
	/// <summary>
	/// 将血量转为速度
	/// </summary>
protected virtual void hpToSpeed(KPlayer player){
}
	
	/// <summary>
	/// 存放玩家之前的技能状态.
	/// </summary>
	private KSkillItem.playerSkillType playerSkillLose;
	private float bonusTimeLose;
	/// <summary>
	/// 减速比例.
	/// </summary>
	private float slowPersent = 1;
	
	/// <summary>
	/// 是否是超级状态.
	/// 在超级状态时(超级跳之后)，不会受普通减速的影响
	/// </summary>
protected bool isSuper = false;
	
/// <summary>
/// 复活角色.
/// </summary>
public virtual void ReviveByUI(bool enterBonusTime = false, bool isSuper = false){
}
	
	/// <summary>
	/// 复活时HP处理
	/// </summary>
protected virtual void ReviveHP(KPlayer player){
}
	
public virtual void playParticle(KFx particleSystem, float duration){
}
	
	/// <summary>
	/// 清除所有Skill特效
	/// </summary>
	public virtual void RemoveAllParticle(){
	}
	
	/// <summary>
	/// 只有加速
	/// </summary>
public virtual void SpeedUpOnly(float duration){
}
	
	/// <summary>
	/// 踩踏地面
	/// </summary>
public bool isShakeFoot = false;
	/// <summary>
	/// 闪现
	/// </summary>
public virtual void Flash(float duration){
}
	
	/// <summary>
	/// 坑直接不影响
	/// </summary>
public virtual void IgnoreHole(float duration){
}
	
	/// <summary>
	/// 加速
	/// </summary>
public virtual void SpeedUp(float duration){
}
	
	/// <summary>
	/// 凡赛博格-身体变大
	/// </summary>
public virtual void Bigger(float duration, bool frontAble = false){
}
	Tweener biggerTweener;
	float lastSpeed;
	Sequence bigAnimation;
	
	private string bonustimeFontSelect;
	
	/// <summary>
	/// 当脚落下地的时候
	/// </summary>
public void OnFootDown(KAnimationPoint kAnimationPoint){
}
public void OnAnimationPointType(string type){
}
	
	/// <summary>
	/// 磁性
	/// </summary>
public virtual void Magnet(float duration, float radius, bool appendTime = true){
}
	
	/// <summary>
	/// 弹簧跳
	/// </summary>
public virtual void SpringJump(float startSpeed, float speedAdd){
}
	
	/// <summary>
	/// 大跳
	/// 一开始速度极大，同时变小
	/// 一段时间内对速度进行控制
	/// 然后增加一个下降加速度
	/// </summary>
public virtual void SuperJump(float ctrlTime, float startSpeed, float speedAdd = 0){
}
	
	
	/// <summary>
	/// 角色加时
	/// </summary>
public virtual void BonusTime(float duration){
}
	
	
	/// <summary>
	/// 角色加血
	/// </summary>
public virtual void AddLife(float life, bool byValue = false){
}
	/// <summary>
	/// Static event, so handlers outlive any single game-mode instance unless removed.
	/// </summary>
	public static event Action<KIGameMode> AddLifeEvent;
	
	/// <summary>
	/// 添加技能效果
	/// </summary>
public virtual void AddSkillEffect(SkillEffectName skillEffectName, float duration){
}
	
public virtual void OnTimerItemComplete(TimerItem timerItem, bool fast = false){
}
	
	/// <summary>
	/// 清除所有Skill特效
	/// </summary>
	public virtual void RemoveAllSkillEffect(){
	}
	
	/// <summary>
	/// 移除指定效果
	/// </summary>
public virtual void RemoveSkillEffect(SkillEffectName name){
}
	
	/// <summary>
	/// 检查点增加
	/// </summary>
	public virtual void UpdateCheckPoint(){
	}
	/// <summary>
	/// Static event raised around checkpoint changes; same lifetime rule as AddLifeEvent.
	/// </summary>
	public static event Action<KIGameMode> CheckPointEvent;
	
	private float skillValue;
	private KFx skillKFX;
	private bool isActivePlayerSkill;
	
	/// <summary>
	/// 宠物天使特效开始
	/// 由于天使特效控制，必须每一帧进行控制.
	/// </summary>
	private void PetSkillAngel(){
	}
	
	/// <summary>
	/// 更新宠物参数
	/// </summary>
	private void UpdatePetPos(){
	}
	
	/// <summary>
	/// 天使宠物特效结束
	/// </summary>
	private void PetSkillAngelComplete(){
	}
	
	/// <summary>
	/// 更新时间
	/// </summary>
public virtual void UpdateTimers(){
}
	/// <summary>
	/// 闪光特效
	/// </summary>
public virtual void updateFlash(){
}
	
	/// <summary>
	/// 检查技能损失
	/// </summary>
public virtual void CheckSkillLose(){
}
	
	/// <summary>
	/// 增加距离
	/// </summary>
public virtual void AddDis(float deltaDis){
}
	
	/// <summary>
	/// 脚下的目标
	/// </summary>
	[HideInInspector]
	public RaycastHit raycaseHit;

	/// <summary>
	/// 是否为超级磁铁
	/// </summary>
	public bool superMagnet = false;
	Ray ray;

	/// <summary>
	/// 技能释放 - 技能释放的时间, 公共变量
	/// </summary>
	public float petSkillCoolingTime = 0;
	/// <summary>
	/// Player skill cooldown kept apart from the pet one so both can run at once.
	/// </summary>
	public float playerSkillCoolingTime = 0;
	
	private void OnBigToNormal(){
	}
	
	public virtual void OnScreenTouch(Vector2 screenPoint){
	}
	
public virtual void FixedUpdate(){
}
public virtual void Update(){
}
}
