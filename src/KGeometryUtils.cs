/*
 * Computes the unit normal of the segment p1 to p2 in the XY plane by crossing its direction with
 * +Z; the z values of the inputs are ignored.
 */
using UnityEngine;

public static class KGeometryUtils {

	public static void CalculateNormal(	Vector3 p1, Vector3 p2, out Vector3 normal ) 
	{
		var p3 = new Vector3( p2.x - p1.x, p2.y - p1.y, 0.0f );
		var p4 = new Vector3( 0.0f, 0.0f, 1.0f );
		// For p1 (0,0) and p2 (1,0) the cross gives (0,-1,0); equal points give a zero vector.
		normal = Vector3.Cross( p3, p4 ).normalized;
	}
}
