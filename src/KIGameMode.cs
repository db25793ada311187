/*
 * Runs the in-game rules for the player: while isInGame is set, Update advances the checkpoint
 * counter, drains HP, turns HP and active boosts into the controller's speed, counts down timed
 * effects and makes the model blink during Flash. Boost methods such as SpeedUp, Bigger, Magnet or
 * BonusTime set a flag and register a timer through AddSkillEffect, and playParticle registers
 * particle timers the same way. Both kinds of timer share the timerItems list. OnTimerItemComplete
 * undoes an effect when its time runs out or when it is cleared early. startMode must run first:
 * it sets Instance, records the base speed and subscribes to the animation-point events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

public class KIGameMode : MonoBehaviour{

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
	/// A countdown entry in timerItems; time holds the seconds left, and UpdateTimers lowers it
	/// each frame.
	/// </summary>
	public class TimerItem{
		public int type;
		public float time;
	}
	/// <summary>
	/// Timer for a spawned particle effect: prefab is its key in particleSystems, and obj is the
	/// instance that is destroyed when the timer ends.
	/// </summary>
	public class TimerItemParticle : TimerItem{
		public KFx prefab;
		public KFx obj;
	}
	/// <summary>
	/// Timer for a gameplay effect; skillEffectName is both its key in skillEffects and the case
	/// OnTimerItemComplete uses to undo it.
	/// </summary>
	public class TimerItemSkillEffect : TimerItem{
		public SkillEffectName skillEffectName;
	}
	
	/// <summary>
	/// Set by startMode; KPlayer.startRun reads hpPlayer through it.
	/// </summary>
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
	
	private string animationPointType;
	
public virtual void setEnable(bool value){
}
	/// <summary>
	/// Maps each particle prefab and each effect name to its single timer, so a repeated call
	/// resets the remaining time instead of adding a second timer or instance.
	/// </summary>
	private Dictionary<KFx, TimerItemParticle> particleSystems = new Dictionary<KFx, TimerItemParticle>();
	private Dictionary<SkillEffectName, TimerItemSkillEffect> skillEffects = new Dictionary<SkillEffectName, TimerItemSkillEffect>();
	private KFx partileSystem;
	/// <summary>
	/// Every live timer of both kinds; OnTimerItemComplete removes an entry from here and from its
	/// dictionary together.
	/// </summary>
	private List<TimerItem> timerItems = new List<TimerItem>();
	private TimerItem timerItem;
	private int timerItemI;
	/// <summary>
	/// Scratch slots used as the out targets of TryGetValue in several methods; a value is only
	/// meaningful right after that call.
	/// </summary>
	private TimerItemParticle timerItemParticle;
	private TimerItemSkillEffect timerItemSkillEffect;

	/// <summary>
	/// Raised by hpToSpeed only when the slow state flips, with true on entering it and false on
	/// leaving it.
	/// </summary>
	public static event Action<bool> HPSlowEvent;

/// <summary>
/// lastSpeed is taken from the controller here, and hpToSpeed rebuilds speed from it every frame.
/// </summary>
public virtual void startMode(){
	Instance = this;
	isInGame = true;
	lastSpeed = KPlayer.Instance.kPlayerController.speed;
	KGameUI.Instance.kScoreController.kScore.score = 0;
	KAnimationPoint.AnimationPointEvent += OnFootDown;
	KAnimationPoint.AnimationPointTypeEvent += OnAnimationPointType;
}

	/// <summary>
	/// Drops the static event handlers so KAnimationPoint stops calling back into a destroyed mode.
	/// </summary>
	void OnDestroy(){
		KAnimationPoint.AnimationPointEvent -= OnFootDown;
		KAnimationPoint.AnimationPointTypeEvent -= OnAnimationPointType;
	}
public virtual void BackFromMiniGame(){
}

	/// <summary>
	/// 触发游戏结束
	/// </summary>
	public virtual void StartGameOver(GameOverType gameOverType){
		KEventManager.FireEvent(new KEvent.OnPlayerDiePro());
		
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
	/// Seconds between checkpoints, and the seconds counted toward the next one.
	/// </summary>
	protected float timeCheckPointTotal = 0;
	protected float timeCheckPointCur = 0;
	/// <summary>
	/// Frame counter and current hidden state for the Flash blink in updateFlash.
	/// </summary>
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
	// BonusTime sets pauseHP, so no HP drains while it runs.
	if (pauseHP) {
		return;
	}
	// Drain scales with frame time: 2 HP per second at 0.02 s per frame removes 0.04 per frame.
	player.hpCur -= player.hpLossPerSecond * Time.deltaTime;
	if (player.hpCur <= 0) {
		player.hpCur = 0;
		StartGameOver(GameOverType.HP);
	}
}
	
	/// <summary>
	/// 伤害HP
	/// </summary>
protected virtual void DamageHP(KPlayer player){
	// Each hit costs a fixed share of max HP: hpMax 100 with ratio 0.25 removes 25.
	player.hpCur -= player.hpMax * player.hpHitLossRatio;
	if (player.hpCur <= 0) {
		player.hpCur = 0;
		StartGameOver(GameOverType.Hit);
	}
}
	
	/// <summary>
	/// 将血量转为速度
	/// </summary>
protected virtual void hpToSpeed(KPlayer player){
	// 血量低于两成时减速
	bool slow = player.hpCur < player.hpMax * 0.2f;
	// The event fires only on a change of state, not on every frame spent below the 20% line.
	if (slow != player.isHpSlow) {
		player.isHpSlow = slow;
		if (HPSlowEvent != null) {
			HPSlowEvent(slow);
		}
	}
	// Example: lastSpeed 10, slow, not super, speedDouble set, jumpSpeedAddOnce 1 gives 10 * 0.8 *
	// 2 + 1 = 17.
	slowPersent = slow && !isSuper ? 0.8f : 1;
	player.kPlayerController.speed = lastSpeed * slowPersent * (speedDouble ? 2 : 1) + jumpSpeedAddOnce;
}
	
	/// <summary>
	/// 存放玩家之前的技能状态.
	/// </summary>
	private KSkillItem.playerSkillType playerSkillLose;
	/// <summary>
	/// Bonus seconds left when CheckSkillLose cleared the effects; ReviveByUI hands them back to
	/// BonusTime.
	/// </summary>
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
	// If no bonus time was running, the saved value is 0 and the new effect ends on the next
	// UpdateTimers.
	this.isSuper = isSuper;
	if (enterBonusTime) {
		BonusTime(bonusTimeLose);
	}
}
	
	/// <summary>
	/// 复活时HP处理
	/// </summary>
protected virtual void ReviveHP(KPlayer player){
	// A revive always refills HP to the maximum.
	player.hpCur = player.hpMax;
}
	
public virtual void playParticle(KFx particleSystem, float duration){
	// A prefab gets one instance, parented to the player so it follows it; a later call for the
	// same prefab only resets the duration.
	if (!particleSystems.TryGetValue(particleSystem, out timerItemParticle)) {
		timerItemParticle = new TimerItemParticle();
		timerItemParticle.prefab = particleSystem;
		timerItemParticle.obj = Instantiate(particleSystem);
		timerItemParticle.obj.transform.parent = KPlayer.Instance.transform;
		particleSystems[particleSystem] = timerItemParticle;
		timerItems.Add(timerItemParticle);
	}
	timerItemParticle.time = duration;
}
	
	/// <summary>
	/// 清除所有Skill特效
	/// </summary>
	public virtual void RemoveAllParticle(){
		// Iterates over a copy because OnTimerItemComplete removes entries from the dictionary.
		// fast is passed as true.
		foreach (TimerItemParticle item in new List<TimerItemParticle>(particleSystems.Values)) {
			OnTimerItemComplete(item, true);
		}
	}
	
	/// <summary>
	/// 只有加速
	/// </summary>
public virtual void SpeedUpOnly(float duration){
	// speedMax is doubled only on the first activation, and completion halves it once. Example: 5
	// becomes 10, and a second call while it is active leaves it at 10.
	if (!speedDouble) {
		KPlayer.Instance.kPlayerController.speedMax *= 2;
	}
	speedDouble = true;
	AddSkillEffect(SkillEffectName.SpeedUpOnly, duration);
}
	
	/// <summary>
	/// 踩踏地面
	/// </summary>
public bool isShakeFoot = false;
	/// <summary>
	/// 闪现
	/// </summary>
public virtual void Flash(float duration){
	KPlayer.Instance.isFlash = true;
	AddSkillEffect(SkillEffectName.Flash, duration);
}
	
	/// <summary>
	/// 坑直接不影响
	/// </summary>
public virtual void IgnoreHole(float duration){
	KPlayer.Instance.isIgnoreHole = true;
	AddSkillEffect(SkillEffectName.IgnoreHole, duration);
}
	
	/// <summary>
	/// 加速
	/// </summary>
public virtual void SpeedUp(float duration){
	if (speedUpDisable) {
		return;
	}
	KPlayer.Instance.isSpeedUp = true;
	AddSkillEffect(SkillEffectName.SpeedUp, duration);
	// Registers both SpeedUp and SpeedUpOnly with the same duration, so the doubled speed and
	// isSpeedUp end on the same frame.
	SpeedUpOnly(duration);
}
	
	/// <summary>
	/// 凡赛博格-身体变大
	/// </summary>
public virtual void Bigger(float duration, bool frontAble = false){
	if (biggerDisable) {
		return;
	}
	KPlayer player = KPlayer.Instance;
	// Only the first activation scales the model; a call while it is already big just resets the
	// timer.
	if (!player.isBigger) {
		player.isBigger = true;
		player.PlayAnimation(KPlayerModel.AnimatorState.Bigger);
		player.SetScale(2);
		// SetScale already made the scale 2; From animates localScale from 1 up to that value over
		// 0.5 s.
		biggerTweener = HOTween.From(player.kPlayerModel.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one));
	}
	AddSkillEffect(SkillEffectName.Bigger, duration);
}
	Tweener biggerTweener;
	float lastSpeed;
	Sequence bigAnimation;
	
	private string bonustimeFontSelect;
	
	/// <summary>
	/// 当脚落下地的时候
	/// </summary>
public void OnFootDown(KAnimationPoint kAnimationPoint){
	// On each foot-down, records whether the player was big at that moment.
	isShakeFoot = KPlayer.Instance.isBigger;
}
public void OnAnimationPointType(string type){
	animationPointType = type;
}
	
	/// <summary>
	/// 磁性
	/// </summary>
public virtual void Magnet(float duration, float radius, bool appendTime = true){
	KPlayer.Instance.isMagnet = true;
	KFuncMagnet.Instance.attractRadius = radius;
	// appendTime adds to the magnet's own duration or replaces it. In either case the effect timer
	// below takes duration itself.
	if (appendTime) {
		KFuncMagnet.Instance.AddAttractDuration(duration);
	} else {
		KFuncMagnet.Instance.attractDuration = duration;
	}
	AddSkillEffect(SkillEffectName.Magnet, duration);
}
	
	/// <summary>
	/// 弹簧跳
	/// </summary>
public virtual void SpringJump(float startSpeed, float speedAdd){
	KPlayerController controller = KPlayer.Instance.kPlayerController;
	controller.SpringJump(startSpeed);
	jumpSpeedAddOnce = speedAdd;
	// The extra forward speed lasts for the controller's jumpAirTime, then completion sets it back
	// to 0.
	AddSkillEffect(SkillEffectName.SpringJump, controller.jumpAirTime);
}
	
	/// <summary>
	/// 大跳
	/// 一开始速度极大，同时变小
	/// 一段时间内对速度进行控制
	/// 然后增加一个下降加速度
	/// </summary>
public virtual void SuperJump(float ctrlTime, float startSpeed, float speedAdd = 0){
	// isSuper exempts the player from the HP slowdown until the BigJump timer ends.
	isSuper = true;
	KPlayer.Instance.kPlayerController.ySpeed = startSpeed;
	jumpSpeedAddOnce = speedAdd;
	AddSkillEffect(SkillEffectName.BigJump, ctrlTime);
}
	
	
	/// <summary>
	/// 角色加时
	/// </summary>
public virtual void BonusTime(float duration){
	// HP drain stops until the MiniGame_BonusTime timer expires.
	pauseHP = true;
	AddSkillEffect(SkillEffectName.MiniGame_BonusTime, duration);
}
	
	
	/// <summary>
	/// 角色加血
	/// </summary>
public virtual void AddLife(float life, bool byValue = false){
	KPlayer player = KPlayer.Instance;
	// byValue adds an absolute amount; otherwise life is a share of hpMax. Example: hpMax 100,
	// hpCur 80, life 0.3 gives min(100, 110) = 100.
	player.hpCur = Mathf.Min(player.hpMax, player.hpCur + (byValue ? life : player.hpMax * life));
	if (AddLifeEvent != null) {
		AddLifeEvent(this);
	}
}
	public static event Action<KIGameMode> AddLifeEvent;
	
	/// <summary>
	/// 添加技能效果
	/// </summary>
public virtual void AddSkillEffect(SkillEffectName skillEffectName, float duration){
	// An existing timer for this name is reused, so the new duration replaces the time left rather
	// than adding to it.
	if (!skillEffects.TryGetValue(skillEffectName, out timerItemSkillEffect)) {
		timerItemSkillEffect = new TimerItemSkillEffect();
		timerItemSkillEffect.skillEffectName = skillEffectName;
		skillEffects[skillEffectName] = timerItemSkillEffect;
		timerItems.Add(timerItemSkillEffect);
	}
	timerItemSkillEffect.time = duration;
}
	
/// <summary>
/// Undoes one timer. fast makes the Bigger shrink instant; UpdateTimers calls this without fast,
/// and the clear methods call it with fast.
/// </summary>
public virtual void OnTimerItemComplete(TimerItem timerItem, bool fast = false){
	timerItems.Remove(timerItem);
	TimerItemParticle particle = timerItem as TimerItemParticle;
	if (particle != null) {
		// Particle timers end by destroying their instance; none of the effect switch below
		// applies to them.
		particleSystems.Remove(particle.prefab);
		Destroy(particle.obj.gameObject);
		return;
	}
	// Every other timer here is a TimerItemSkillEffect, because only playParticle and
	// AddSkillEffect add to timerItems.
	SkillEffectName name = ((TimerItemSkillEffect)timerItem).skillEffectName;
	skillEffects.Remove(name);
	KPlayer player = KPlayer.Instance;
	switch (name) {
	case SkillEffectName.SpeedUp:
		player.isSpeedUp = false;
		break;
	case SkillEffectName.SpeedUpOnly:
		speedDouble = false;
		player.kPlayerController.speedMax /= 2;
		break;
	case SkillEffectName.Bigger:
		// The shrink tween runs first, and OnBigToNormal resets the scale and isBigger only when
		// it finishes.
		biggerTweener = HOTween.To(player.kPlayerModel.transform, fast ? 0 : 0.5f, new TweenParms().Prop("localScale", Vector3.one).OnComplete(OnBigToNormal));
		break;
	case SkillEffectName.Magnet:
		player.isMagnet = false;
		KFuncMagnet.Instance.ResetMagnetFunc();
		break;
	case SkillEffectName.Flash:
		player.isFlash = false;
		break;
	case SkillEffectName.IgnoreHole:
		player.isIgnoreHole = false;
		break;
	case SkillEffectName.BigJump:
		isSuper = false;
		jumpSpeedAddOnce = 0;
		break;
	case SkillEffectName.SpringJump:
		jumpSpeedAddOnce = 0;
		break;
	case SkillEffectName.MiniGame_BonusTime:
		pauseHP = false;
		break;
	}
}
	
	/// <summary>
	/// 清除所有Skill特效
	/// </summary>
	public virtual void RemoveAllSkillEffect(){
		foreach (TimerItemSkillEffect item in new List<TimerItemSkillEffect>(skillEffects.Values)) {
			OnTimerItemComplete(item, true);
		}
	}
	
	/// <summary>
	/// 移除指定效果
	/// </summary>
public virtual void RemoveSkillEffect(SkillEffectName name){
	if (skillEffects.TryGetValue(name, out timerItemSkillEffect)) {
		OnTimerItemComplete(timerItemSkillEffect, true);
	}
}
	
	/// <summary>
	/// 检查点增加
	/// </summary>
	public virtual void UpdateCheckPoint(){
		timeCheckPointCur += Time.deltaTime;
		if (timeCheckPointCur >= timeCheckPointTotal) {
			timeCheckPointCur = 0;
			checkPoint++;
			if (CheckPointEvent != null) {
				CheckPointEvent(this);
			}
		}
	}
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
	// Walks backwards so the removal done in OnTimerItemComplete does not shift entries that are
	// still to be visited.
	for (timerItemI = timerItems.Count - 1; timerItemI >= 0; timerItemI--) {
		timerItem = timerItems[timerItemI];
		timerItem.time -= Time.deltaTime;
		if (timerItem.time <= 0) {
			OnTimerItemComplete(timerItem);
		}
	}
}
	/// <summary>
	/// 闪光特效
	/// </summary>
public virtual void updateFlash(){
	KPlayer player = KPlayer.Instance;
	// While Flash is on, the counter cycles through 10 frames and the model is hidden for the 5
	// whose remainder is 0 to 4. SetActive runs only when that state changes.
	bool none = player.isFlash && ++countFrameToFlash % 10 < 5;
	if (none != isFlashNone) {
		isFlashNone = none;
		player.kPlayerModel.gameObject.SetActive(!none);
	}
}
	
	/// <summary>
	/// 检查技能损失
	/// </summary>
public virtual void CheckSkillLose(){
	// Saves the remaining bonus time before clearing, since RemoveAllSkillEffect discards that
	// timer.
	bonusTimeLose = skillEffects.TryGetValue(SkillEffectName.MiniGame_BonusTime, out timerItemSkillEffect) ? timerItemSkillEffect.time : 0;
	RemoveAllSkillEffect();
	RemoveAllParticle();
}
	
	/// <summary>
	/// 增加距离
	/// </summary>
public virtual void AddDis(float deltaDis){
	moveDistence += deltaDis;
	// Keeps the score UI's distance equal to the total moved.
	KGameUI.Instance.kScoreController.kScore.distance = moveDistence;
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
	public float playerSkillCoolingTime = 0;
	
	/// <summary>
	/// Called by the shrink tween when it completes; restores the collider and radius through
	/// SetScale(1).
	/// </summary>
	private void OnBigToNormal(){
		KPlayer.Instance.SetScale(1);
		KPlayer.Instance.isBigger = false;
	}
	
	public virtual void OnScreenTouch(Vector2 screenPoint){
	}
	
public virtual void FixedUpdate(){
}
/// <summary>
/// Order matters: HP drains before hpToSpeed reads it, and timers that end this frame change speed
/// only from the next frame.
/// </summary>
public virtual void Update(){
	if (!isInGame) {
		return;
	}
	KPlayer player = KPlayer.Instance;
	UpdateCheckPoint();
	ReduceHP(player);
	hpToSpeed(player);
	UpdateTimers();
	updateFlash();
}
}
