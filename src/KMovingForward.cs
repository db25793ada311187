/*
 * Moves an object along +x on every physics step and first checks the distance it is about to
 * cover for terrain. If that check finds an obstacle, the obstacle and the object both go back to
 * KSpawnPool; otherwise the object moves and can snap to the ground. It also despawns once its
 * lifetime runs out.
 */
using UnityEngine;

public class KMovingForward : MonoBehaviour
{
	public float velocity;
	public float velocityOffset;
	public GameObject followingFx;
	public float destroyTime;
	public string petName;
	public string playerName;
	
	float _timePassed;
	
	// for check terrian ground
	public bool baseGround;
	public float offsetGround;
	public RaycastHit raycaseHit;
	
	// destroy on hit layers
	public static LayerMask maskTerr;
	public static LayerMask maskTerrHidden;
	
	public AudioClip soundToPlay;

    void Start()
    {
        maskTerr = 1 << LayerMask.NameToLayer("Terrain");
        maskTerrHidden = 1 << LayerMask.NameToLayer("TerrainHidden");
    }

    void OnEnable()
    {
        // The timer is reset here rather than in Start, because a despawned object that is enabled
        // again does not run Start a second time.
        this._timePassed = 0;
        if (this.soundToPlay != null)
        {
            KAudio.PlayEffect(this.soundToPlay, false);
        }
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        this._timePassed += Time.deltaTime;
        if (this._timePassed >= this.destroyTime)
        {
            this.Despawn();
        }
    }
	
	void FixedUpdate () {
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so step is the distance moved
		// in this physics tick.
		float step = (this.velocity + this.velocityOffset) * Time.deltaTime;
		Vector3 p = this.transform.position;
		if (Physics.Raycast(p, Vector3.right, out raycaseHit, step, maskTerr | maskTerrHidden)) {
			KItemObstacle obstacle = raycaseHit.collider.GetComponent<KItemObstacle>();
			if (obstacle != null) {
				this.hitAnObstacle(obstacle);
				return;
			}
		}
		p.x += step;
		// The cast starts 2 units above the new position, so it finds the Terrain surface even
		// when the object sits slightly below it; hidden terrain is ignored here.
		if (this.baseGround && Physics.Raycast(p + Vector3.up * 2f, Vector3.down, out raycaseHit, Mathf.Infinity, maskTerr)) {
			p.y = raycaseHit.point.y + this.offsetGround;
		}
		this.transform.position = p;
	}
	
	public void Despawn () {
		KSpawnPool.Despawn(this.gameObject);
	}
	
	// The projectile and the obstacle it hits both leave the scene.
	void hitAnObstacle(KItemObstacle obstacle) {
		KSpawnPool.Despawn(obstacle.gameObject);
		this.Despawn();
	}
}
