/*
 * Tests the player and pet components on the UnityEngine classes they run on. Characters are
 * assembled by hand as a root carrying KPlayer or KPet with a child model holding an Animator.
 * Prefabs go to Resources.Register, which takes them and all their children out of the scene's
 * object list, so GameObject.Find and the frame loop no longer see them. Each test then runs
 * frames and checks animator parameters and speed, spawned KFx effects, model positions, and the
 * values the managers copy from the registered prefabs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CharTests
{
	/// <summary>
	/// The model child is built before KPlayer is added, since AddComponent hands a component to
	/// EngineLoop.Wake at once on an active scene object; the 1 by 2 by 1 collider is what SetScale
	/// later resizes.
	/// </summary>
	static KPlayer MakePlayer(string name = "Roboy2_IN_Lib")
	{
		GameObject go = new GameObject(name);
		GameObject model = new GameObject("model");
		model.transform.parent = go.transform;
		model.AddComponent<Animator>();
		model.AddComponent<KPlayerModel>().material = new Material();
		go.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		return go.AddComponent<KPlayer>();
	}

	static Animator Anim(Component c) { return c.GetComponentInChildren<Animator>(); }

	[Fact]
	public void PlayerAnimationReachesAnimatorWithItsSpeedAndReturnsToRun()
	{
		EngineLoop.Reset();
		KPlayer player = MakePlayer();
		Assert.Same(player, KPlayer.Instance);
		player.kPlayerModel.SetAnimatorStateSpeed(KPlayerModel.AnimatorState.Jump, 2f);
		player.PlayAnimation(KPlayerModel.AnimatorState.Jump);
		Animator a = Anim(player);
		Assert.Equal(2, a.GetInteger("AnimatorState"));
		Assert.True(a.GetBool("Dirty"));
		Assert.Equal(2f, a.speed);
		player.kPlayerModel.SetPause(true);
		Assert.Equal(0f, a.speed);
		player.kPlayerModel.SetPause(false);
		// Jumping straight to the base state and running 30 frames must bring the animator back to
		// state 1 at normal speed.
		a.Play("Base Layer.Base");
		EngineLoop.RunFrames(30);
		Assert.Equal(1, a.GetInteger("AnimatorState"));
		Assert.Equal(1f, a.speed);
	}

	[Fact]
	public void SuitNumberPutsOnThatSuitAndItsAnimator()
	{
		EngineLoop.Reset();
		KPlayer player = MakePlayer();
		GameObject suit = new GameObject("suit1");
		suit.AddComponent<Animator>();
		GameObject bip = new GameObject("bip");
		bip.transform.parent = suit.transform;
		bip.transform.localPosition = new Vector3(0, 1, 0);
		Resources.Register("suit1", suit);
		KPlayerModel model = player.kPlayerModel;
		// The player's own Animator is destroyed first, so any Animator found under the model
		// afterwards must come from the suit.
		Object.DestroyImmediate(Anim(model));
		model.clothesModels = new[] { new GameObject("suit0"), suit };
		model.suitNumber = 1;
		// The centre must come from the suit's bip child, placed 1 unit up.
		Assert.Equal(1f, model.center.y);
		model.PlayAnimation(KPlayerModel.AnimatorState.Roll);
		Assert.Equal(3, model.GetComponentInChildren<Animator>().GetInteger("AnimatorState"));
		model.suitNumber = 0;
		Assert.Null(model.GetComponentInChildren<Animator>());
	}

	[Fact]
	public void PlayerFxPlayThenStopLeavesNoEffectAndScaleResizes()
	{
		EngineLoop.Reset();
		foreach (string n in new[] { "run_super", "run" })
			Resources.Register("KPlayerAssets/FX/F_" + n, new GameObject(n).AddComponent<KFx>().gameObject);
		KPlayer player = MakePlayer();
		player.PlayFX("run_super");
		KFx fx = player.kPlayerModel.GetComponentInChildren<KFx>();
		Assert.True(fx.particle.isPlaying);
		player.StopFX("run_super");
		// Destroy only queues the effect in EngineLoop.pending, so a frame is run before checking
		// that it is gone.
		EngineLoop.RunFrames(1);
		Assert.Null(player.kPlayerModel.GetComponentInChildren<KFx>());
		player.isRuning = true;
		player.runFxVisible = true;
		Assert.NotNull(player.kPlayerModel.GetComponentInChildren<KFx>());
		player.isRooling = true;
		EngineLoop.RunFrames(1);
		Assert.Null(player.kPlayerModel.GetComponentInChildren<KFx>());
		// Scale 2 must double the model's height to 2 and the collider's height from 2 to 4, with
		// the radius read as 1.
		player.SetScale(2f);
		Assert.Equal(2f, player.kPlayerModel.transform.localScale.y);
		Assert.Equal(1f, player.radius);
		Assert.Equal(4f, player.boxCollider.size.y);
	}

	// The pet prefabs and the dog's model (a bow in its slot h) that the pet manager loads, in a built
	// player: its data folder holds no Resources sources.
	static void LoadPets()
	{
		// With dataPath at the temp folder there are no Resources files to fall back on, so a path
		// missing from the registry cannot be answered from source files.
		Application.dataPath = Path.GetTempPath();
		GameObject pets = new GameObject("SmallMonster");
		KPet petPrefab = new GameObject("Dog").AddComponent<KPet>();
		petPrefab.petPro = new KPetPropertyItem { comboScore = 3 };
		petPrefab.transform.parent = pets.transform;
		new GameObject("p_Dog").transform.parent = pets.transform;
		Resources.Register("KPetAssets/SmallMonster", pets);
		Resources.Register("KPetAssets/Spirit", new GameObject("Spirit"));
		GameObject dm = new GameObject("Dog"), slot = new GameObject("h");
		dm.AddComponent<Animator>();
		KPetModel model = dm.AddComponent<KPetModel>();
		model.petName = "Dog";
		model.material = new Material();
		model.skeleton = dm.transform;
		slot.transform.parent = dm.transform;
		new GameObject("p_h_bow").transform.parent = slot.transform;
		Resources.Register("KPetAssets/PetModel/Dog", dm);
		new GameObject("pets").AddComponent<KPetManager>();
	}

	// The scene's dog (with its own model, as the example builds it), given its loaded model.
	static KPet MakePet(KPlayer player)
	{
		GameObject go = new GameObject("Dog");
		GameObject model = new GameObject("petModel");
		model.transform.parent = go.transform;
		model.AddComponent<Animator>();
		model.AddComponent<KPetModel>();
		KPet pet = go.AddComponent<KPet>();
		pet.petName = "Dog";
		KPetManager.Instance.fillPetSkill(pet);
		pet.kPlayer = player;
		pet.addPoint(0);
		pet.startRun = true;
		return pet;
	}

	[Fact]
	public void DogTrailsThePlayersRecordedHeightOthersKeepBeside()
	{
		EngineLoop.Reset();
		LoadPets();
		Resources.Register("KPetAssets/FX/F_run", new GameObject("run").AddComponent<KFx>().gameObject);
		KPlayer player = MakePlayer();
		player.kPlayerModel.animation = player.kPlayerModel.gameObject.AddComponent<Animation>();
		EngineLoop.RunFrames(1);
		KPet dog = MakePet(player), cat = MakePet(player);
		cat.petName = "Cat";
		EngineLoop.RunFrames(1);
		player.transform.position = new Vector3(5, 2, 0);
		// After the player jumps to (5, 2, 0) and KPlayer.PLAYER_PATH frames run, the cat already
		// stands at height 2 and x 3.5, 1.5 behind the player, while the dog is still at height 0;
		// one frame later the dog reaches the same place, so it trails by one frame more than
		// PLAYER_PATH.
		EngineLoop.RunFrames(KPlayer.PLAYER_PATH);
		Transform dogModel = dog.kPetModelPrefab.transform, catModel = cat.kPetModelPrefab.transform;
		Assert.Same(dog.transform, dogModel.parent);
		Assert.Equal(0f, dogModel.position.y, 3);
		Assert.Equal(2f, catModel.position.y, 3);
		Assert.Equal(3.5f, catModel.position.x, 3);
		EngineLoop.RunFrames(1);
		Assert.Equal(2f, dogModel.position.y, 3);
		Assert.Equal(3.5f, dogModel.position.x, 3);
		dog.PlayFX("run");
		Assert.Same(dogModel, dog.GetComponentInChildren<KFx>().transform.parent);
	}

	[Fact]
	public void PetModelStateMachineLeavesSuperManBackToRun()
	{
		EngineLoop.Reset();
		LoadPets();
		EngineLoop.RunFrames(1);
		KPet pet = MakePet(MakePlayer());
		KPetModel model = pet.kPetModelPrefab;
		Animator a = model.GetComponent<Animator>();
		// SuperMan sets AnimatorState to 3001 at once and the SuperMan parameter a frame later.
		model.PlayAnimation(KPetModel.AnimatorState.SuperMan, true);
		Assert.Equal(3001, a.GetInteger("AnimatorState"));
		EngineLoop.RunFrames(1);
		Assert.Equal(3001, a.GetInteger("SuperMan"));
		// Run must be false while the superman state plays and set again two frames after the
		// animator returns to Pet_Base.
		a.Play("Base Layer.Superman_Mode.Pet_Superman");
		EngineLoop.RunFrames(1);
		Assert.False(a.GetBool("Run"));
		a.Play("Base Layer.Pet_Base");
		EngineLoop.RunFrames(2);
		Assert.True(a.GetBool("Run"));
		model.PlayAnimation(KPetModel.AnimatorState.Fail1, true);
		Assert.Equal(4001, a.GetInteger("AnimatorState"));
		EngineLoop.RunFrames(1);
		Assert.Equal(2f, a.speed);
		// a skill plays its own clip, once
		model.PlayAnimation(KPetModel.AnimatorState.Skill2, true);
		EngineLoop.RunFrames(5);
		Assert.Equal(Animator.StringToHash("Skill2"), a.GetCurrentAnimatorStateInfo(0).nameHash);
		Assert.True(a.GetCurrentAnimatorStateInfo(0).normalizedTime > 0);
		GameObject bow = model.transform.Find("h/p_h_bow").gameObject;
		pet.SetModule("p_h_bow", false);
		Assert.False(bow.activeSelf);
		pet.SetModule("p_h_bow", true);
		Assert.True(bow.activeSelf);
	}

	[Fact]
	public void ManagersLoadTheirPrefabsAndFillSkills()
	{
		EngineLoop.Reset();
		LoadPets();
		GameObject players = new GameObject("Player");
		KPlayer prefab = MakePlayer();
		prefab.transform.parent = players.transform;
		prefab.playerPro = new KCharacterPropertyItem { hp = 42 };
		Resources.Register("KPlayerAssets/Player", players);
		GameObject pm = new GameObject("Roboy2_IN_Lib");
		pm.AddComponent<KPlayerModel>().playerName = "Roboy2_IN_Lib";
		Resources.Register("KPlayerAssets/PlayerModel/Roboy2_IN_Lib", pm);

		GameObject managers = new GameObject("managers");
		managers.AddComponent<KPlayerManager>();
		EngineLoop.RunFrames(1);

		// The manager was given one frame to load; a fresh player must then take hp 42 and the
		// registered model from it.
		KPlayer player = MakePlayer();
		KPlayerManager.Instance.fillPlayerSkill(player);
		Assert.Equal(42f, player.hpMax);
		Assert.Same(pm.GetComponent<KPlayerModel>(), player.playerModelPrefab);
		KPet pet = new GameObject("pet").AddComponent<KPet>();
		pet.petName = "Dog";
		KPetManager.Instance.fillPetSkill(pet);
		// These values come from the KPetAssets prefabs that LoadPets registered: combo score 3,
		// the sibling p_Dog as the skill shoot prefab, and the Dog model.
		Assert.Equal(3f, pet.comboScore);
		Assert.Equal("p_Dog", pet.skillShootPrefab.name);
		Assert.Equal("Dog", pet.kPetModelPrefab.petName);
	}
}
