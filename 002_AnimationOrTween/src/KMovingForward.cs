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
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
	
	void FixedUpdate () {
	}
	
	public void Despawn () {
	}
	
	void hitAnObstacle(KItemObstacle obstacle) {
	}
}
