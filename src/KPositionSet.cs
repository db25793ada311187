/*
 * Component that only carries a public name string; Start does nothing.
 */
using UnityEngine;

public class KPositionSet : MonoBehaviour {
	
	public string name;
	
	void Start () {
	}
}
