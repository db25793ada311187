/*
 * Moves the object left in one-unit steps: each time more than speedFilter seconds have passed,
 * _positionFilter grows by 1. Enabling resets both counters.
 */
using UnityEngine;

public class KTranslator : MonoBehaviour {

	public float speedFilter;
	float _speedFilter;
	float _positionFilter;
	
	void OnEnable () {
		this._positionFilter = 0;
		this._speedFilter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		this._speedFilter += Time.deltaTime;
		
		if (this._speedFilter > this.speedFilter) 
		{
			this._speedFilter = 0;
			this._positionFilter += 1;
		}
		
		Vector3 newPosition = this.transform.position;
		
		// x is set outright rather than added to, so with speedFilter 0.5 x is -1 after about half
		// a second and jumps back to 0 on re-enable; y and z keep their values.
		newPosition.x =  - this._positionFilter;
		
		this.transform.position = newPosition;
	}
}
