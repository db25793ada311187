// The host's part of the scene (what Unity does): builds the objects the scene holds, registers blank
// placeholder assets, presses the start button, runs frames and feeds typed keys as input. No game logic.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Builds, in code, the objects and assets a Unity scene would hold, then drives a Relay run from
/// the console. Assets go into Resources first, because the managers read them when they are added.
/// One frame then runs with only the managers present, and the player with its pet is built after
/// it. A background thread turns typed characters into a queue. Each loop pass drains that queue
/// into Input.PressKey, runs one engine frame, prints status every 50th frame and sleeps 20 ms. The
/// loop ends at game over, or returns early on q.
/// </summary>
static class Program
{
	static void Main()
	{
		// blank placeholders for the art the scene and prefabs would bring
		foreach (string clip in new[] { "bgm_Layer", "bgm_Layer1", "bgm_Layer2", "bgm_Layer3", "bgm_Layer4" })
			Resources.Register("Sounds/" + clip, new AudioClip(clip));
		// Nine clips, bgm0 to bgm8, go under BGM/ so that LoadAll<AudioClip>("BGM") below finds
		// all of them.
		for (int i = 0; i < 9; i++)
			Resources.Register("BGM/bgm" + i, new AudioClip("bgm" + i));
		GameObject players = new GameObject("Player");
		// This is the prefab copy, built without a pet and given 30 hp. It is parented under a
		// "Player" root, and that root is what gets registered.
		KPlayer prefab = Player("Roboy2_IN_Lib");
		prefab.playerPro = new KCharacterPropertyItem { hp = 30 };
		prefab.transform.parent = players.transform;
		Resources.Register("KPlayerAssets/Player", players);
		GameObject model = new GameObject("Roboy2_IN_Lib");
		model.AddComponent<KPlayerModel>().playerName = "Roboy2_IN_Lib";
		Resources.Register("KPlayerAssets/PlayerModel/Roboy2_IN_Lib", model);
		GameObject pets = new GameObject("SmallMonster");
		KPet petPrefab = new GameObject("Dog").AddComponent<KPet>();
		petPrefab.petPro = new KPetPropertyItem();
		petPrefab.transform.parent = pets.transform;
		Resources.Register("KPetAssets/SmallMonster", pets);
		Resources.Register("KPetAssets/Spirit", new GameObject("Spirit"));
		GameObject petModel = new GameObject("Dog");
		petModel.AddComponent<Animator>();
		KPetModel dogModel = petModel.AddComponent<KPetModel>();
		dogModel.petName = "Dog";
		dogModel.material = new Material();
		Resources.Register("KPetAssets/PetModel/Dog", petModel);

		// the scene's managers
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<KNetProcessor>();
		managers.AddComponent<KMusicMixer>();
		// LoadAll reads back what was registered above, so the registrations must come before
		// these components.
		managers.AddComponent<KMusicTrack>().layerClips = Resources.LoadAll<AudioClip>("Sounds");
		managers.AddComponent<KBGMPlayManager>().bGMs = Resources.LoadAll<AudioClip>("BGM");
		managers.AddComponent<KAnimationEffectConfig>();
		managers.AddComponent<KShop>();
		GameObject funcs = new GameObject("Funcs");
		KFuncBonusStar star = funcs.AddComponent<KFuncBonusStar>();
		star.detectingObject = new GameObject("detecting");
		star.detectTransformObject = new GameObject("detectTransform");
		funcs.AddComponent<KFuncBonusTime>();
		funcs.AddComponent<KFuncMagnet>();
		funcs.AddComponent<KFuncManager>();
		managers.AddComponent<KSpawnPool>();
		managers.AddComponent<KPlayerManager>();
		managers.AddComponent<KPetManager>();
		managers.AddComponent<KGameModeManager>();
		new GameObject("Main Camera").AddComponent<Camera>();
		EngineLoop.RunFrames(1);

		// the player with its model and pet, and the tuning values the scene gives its controller
		KPlayer player = Player("Roboy2_IN_Lib", true);
		KPlayerController controller = player.kPlayerController;
		controller.jumpStartSpeed = 12;
		controller.rollTime = 0.6f;
		controller.changeWaySpeed = 10;
		controller.sliderHorizontalSpeed = 5;
		controller.gravity = 30;
		controller.speed = 8;
		controller.speedMax = 10;

		// the start button
		KGameModeManager.Instance.StartMode(KGameModeManager.GameMode.Relay);
		Console.WriteLine("Relay run started: a/d change lane, w jumps, s rolls, q quits.");

		// ReadKey blocks, so keys are read on their own thread and handed over through a
		// thread-safe queue. When redirected input runs out, Read returns -1, which ends the
		// reader loop and queues a 'q'.
		var keys = new ConcurrentQueue<char>();
		new Thread(() => {
			int c;
			while ((c = Console.IsInputRedirected ? Console.In.Read() : Console.ReadKey(true).KeyChar) >= 0)
				keys.Enqueue((char)c);
			keys.Enqueue('q');
		}) { IsBackground = true }.Start();
		for (int frame = 1; !KIGameMode.Instance.isGameOver; frame++)
		{
			char key;
			while (keys.TryDequeue(out key))
			{
				// Quitting returns at once, so the game-over line is not printed and any keys left
				// in the queue are dropped.
				if (key == 'q') return;
				if (key == 'a') Input.PressKey(KeyCode.A);
				if (key == 'd') Input.PressKey(KeyCode.D);
				if (key == 'w') Input.PressKey(KeyCode.W);
				if (key == 's') Input.PressKey(KeyCode.S);
			}
			EngineLoop.RunFrames(1);
			// With a 20 ms sleep per frame, 50 frames is about one second plus frame time between
			// status lines.
			if (frame % 50 == 0)
				Console.WriteLine("distance {0:F1}  hp {1:F1}  position {2}", KIGameMode.Instance.moveDistence, KPlayer.Instance.hpCur, KPlayer.Instance.transform.position);
			Thread.Sleep(20);
		}
		Console.WriteLine("Game over at distance {0:F1}.", KIGameMode.Instance.moveDistence);
	}

	/// <summary>
	/// Builds a player object with a collider, a controller and a child "model" that has an
	/// Animator and KPlayerModel. With withPet set, it also adds a "Dog" child with its own pet
	/// model. KPlayer is added last, after all of these exist.
	/// </summary>
	static KPlayer Player(string name, bool withPet = false)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<KPlayerController>().testDir = new GameObject("testDir");
		GameObject model = new GameObject("model");
		model.AddComponent<Animator>();
		model.AddComponent<KPlayerModel>().material = new Material();
		model.transform.parent = go.transform;
		if (withPet)
		{
			GameObject pet = new GameObject("Dog");
			GameObject petModel = new GameObject("petModel");
			petModel.AddComponent<Animator>();
			// AddComponent returns the new KPetModel, so this line parents the petModel object
			// under the pet.
			petModel.AddComponent<KPetModel>().transform.parent = pet.transform;
			pet.AddComponent<KPet>().petName = "Dog";
			pet.transform.parent = go.transform;
		}
		KPlayer player = go.AddComponent<KPlayer>();
		player.playerName = name;
		return player;
	}
}
