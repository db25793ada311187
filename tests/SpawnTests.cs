/*
 * Tests KSpawnPool's reuse, cap and prefab replacement, the KSpawner that spawns and culls around
 * the player, a forward-moving projectile and distance-started scenery. Prefab registers an object
 * under "Spawn/" plus its name, the key a spawner's prefabKey uses, and Pool adds the pool
 * component behind the static Spawn and Despawn calls.
 */
using UnityEngine;
using Xunit;

public class SpawnTests
{
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		Resources.Register("Spawn/" + name, prefab);
		return prefab;
	}

	static KSpawnPool Pool()
	{
		return new GameObject("pool").AddComponent<KSpawnPool>();
	}

	[Fact]
	public void DespawnedObjectIsHandedOutAgain()
	{
		EngineLoop.Reset();
		Pool();
		GameObject prefab = Prefab("coin");
		GameObject first = KSpawnPool.Spawn(prefab, new Vector3(1, 2, 0), Quaternion.identity);
		// Despawn only deactivates; after a frame the same object is handed out again, reactivated
		// and moved to the new position.
		KSpawnPool.Despawn(first);
		Assert.False(first.activeSelf);
		EngineLoop.RunFrames(1);
		GameObject again = KSpawnPool.Spawn(prefab, new Vector3(5, 0, 0), Quaternion.identity);
		Assert.Same(first, again);
		Assert.True(again.activeSelf);
		Assert.Equal(5f, again.transform.position.x);
	}

	[Fact]
	public void SpawnsStopAtMaxCount()
	{
		EngineLoop.Reset();
		Pool();
		GameObject prefab = Prefab("box");
		// Exactly MaxCount spawns of one prefab succeed; the next returns null.
		for (int i = 0; i < KSpawnPool.SpawnTable.MaxCount; i++)
			Assert.NotNull(KSpawnPool.Spawn(prefab, Vector3.zero, Quaternion.identity));
		Assert.Null(KSpawnPool.Spawn(prefab, Vector3.zero, Quaternion.identity));
	}

	[Fact]
	public void ReplaceThenRevertSwapsThePrefab()
	{
		EngineLoop.Reset();
		Pool();
		GameObject coin = Prefab("coin"), star = Prefab("star");
		// Replace makes spawning coin clone star instead, until Revert.
		KSpawnPool.Replace(coin, star);
		Assert.Equal("star(Clone)", KSpawnPool.Spawn(coin, Vector3.zero, Quaternion.identity).name);
		KSpawnPool.Revert(coin);
		Assert.Equal("coin(Clone)", KSpawnPool.Spawn(coin, Vector3.zero, Quaternion.identity).name);
	}

	[Fact]
	public void SpawnerSpawnsAheadAndCullsBehind()
	{
		EngineLoop.Reset();
		Pool();
		Prefab("coin");
		GameObject player = new GameObject("player");
		player.AddComponent<BoxCollider>();
		player.AddComponent<KPlayer>();
		KSpawner spawner = new GameObject("piece").AddComponent<KSpawner>();
		// With both offsets 5: from x 0 both coins are over 5 ahead, from x 6 only the coin at 10
		// (4 ahead) spawns, and from x 16 that coin is 6 behind and is culled.
		spawner.spawningOffset = 5;
		spawner.cullingOffset = 5;
		spawner.spawnParamsArray = new[] {
			new KSpawner.SpawnParams { prefabKey = "Spawn/coin", position = new Vector3(20, 1, 0) },
			new KSpawner.SpawnParams { prefabKey = "Spawn/coin", position = new Vector3(10, 1, 0) } };
		EngineLoop.RunFrames(1);
		Assert.Null(GameObject.Find("coin(Clone)"));
		player.transform.position = new Vector3(6, 0, 0);
		EngineLoop.RunFrames(1);
		GameObject coin = GameObject.Find("coin(Clone)");
		Assert.Equal(new Vector3(10, 1, 0), coin.transform.position);
		player.transform.position = new Vector3(16, 0, 0);
		EngineLoop.RunFrames(1);
		Assert.False(coin.activeSelf);
	}

	[Fact]
	public void ProjectileMovesThenDespawnsAfterItsTimeOrWithTheObstacleItHits()
	{
		EngineLoop.Reset();
		Pool();
		GameObject prefab = Prefab("fireball");
		KMovingForward mover = prefab.AddComponent<KMovingForward>();
		mover.velocity = 8;
		// The test expects the ball at x 2 after ten frames and gone once its 0.5 destroyTime has
		// passed, within 26 frames.
		mover.velocityOffset = 2;
		mover.destroyTime = 0.5f;
		mover.soundToPlay = new AudioClip("whoosh");
		GameObject ball = KSpawnPool.Spawn(prefab, Vector3.zero, Quaternion.identity);
		// The clip is expected on the second AudioSource of the KAudio object, played once at
		// spawn.
		Assert.Single(GameObject.Find("KAudio").GetComponents<AudioSource>()[1].played);
		EngineLoop.RunFrames(10);
		Assert.Equal(2f, ball.transform.position.x, 3);
		Assert.True(ball.activeSelf);
		EngineLoop.RunFrames(16);
		Assert.False(ball.activeSelf);
		GameObject rock = new GameObject("rock");
		rock.layer = LayerMask.NameToLayer("Terrain");
		// A Terrain-layer obstacle 1 ahead: the ball hitting it is despawned and the obstacle
		// object destroyed.
		rock.AddComponent<KItemObstacle>().transform.position = new Vector3(1, 0, 0);
		rock.AddComponent<BoxCollider>();
		ball = KSpawnPool.Spawn(prefab, Vector3.zero, Quaternion.identity);
		EngineLoop.RunFrames(5);
		Assert.False(ball.activeSelf);
		Assert.True(rock == null);
	}

	[Fact]
	public void SceneryMovesOnlyPastItsDistance()
	{
		EngineLoop.Reset();
		// KIGameMode.Instance is assigned directly; the scenery is driven by this mode's
		// moveDistence.
		KIGameMode mode = new GameObject("mode").AddComponent<KIGameMode>();
		KIGameMode.Instance = mode;
		GameObject train = new GameObject("train");
		Animation animation = train.AddComponent<Animation>();
		KSceneryControler scenery = train.AddComponent<KSceneryControler>();
		scenery.animationName = "Run";
		scenery.startDistence = 100;
		scenery.moveSpeed = -5;
		// At 90, short of startDistence 100, the train stays at x 0; past 100 it moves at speed -5
		// and plays Run once.
		mode.moveDistence = 90;
		EngineLoop.RunFrames(5);
		Assert.Equal(0f, train.transform.position.x);
		mode.moveDistence = 101;
		EngineLoop.RunFrames(11);
		Assert.Equal(-1f, train.transform.position.x, 3);
		Assert.Equal(new[] { "Run" }, animation.played);
	}
}
