using UnityEngine;

public class TransformUtils {
	public static void Instantiate(GameObject prefab, Transform parent, bool linked, bool pooled, 
		ref GameObject GORef, Vector3 postion, bool collected) {
 	}
}
