/*
 * Creates prefab copies under a given parent; KPet and KPetManager use the two-argument overload
 * for effects and pet models.
 */
using UnityEngine;

public class TransformUtils {
	public static void Instantiate(GameObject prefab, Transform parent, bool linked, bool pooled, 
		ref GameObject GORef, Vector3 postion, bool collected) {
 	}

	/// <summary>
	/// Instantiates the prefab under parent, at the parent's position.
	/// </summary>
	public static GameObject Instantiate(Transform parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab, parent.position, parent.rotation) as GameObject;
		// Setting transform.parent keeps the world placement, so the copy starts with no local
		// offset and no local rotation.
		go.transform.parent = parent;
		return go;
	}
}
