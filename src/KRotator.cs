/*
 * Spins the object about its local Z axis at speed × 100 degrees per second; each enable starts
 * from a random whole angle from 0 to 359.
 */
using UnityEngine;

public class KRotator : MonoBehaviour {

	public float speed;

	Transform _transform;

	// Use this for initialization
	void Awake () {
		this._transform = this.transform;
	}

	void OnEnable () {
		// With int arguments Random.Range excludes 360.
		this._transform.localRotation = Quaternion.AngleAxis(Random.Range(0, 360), 
			new Vector3(0f,0f,1f));
	}
	
	// Update is called once per frame
	void Update () {
		this._transform.Rotate(new Vector3(0f,0f,1f), speed * Time.deltaTime * 100);
	}
}
