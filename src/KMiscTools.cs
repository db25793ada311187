/*
 * Small shared value types: four-way and swipe direction enumerations, plus a collision struct.
 */
using System.Runtime;

using UnityEngine;
public enum KDir3D
{
	Left,
	Right,
	Up,
	Down
}

public enum SwipeDir
{
	No,
	Lt,
	Rt,
	Up,
	Dn
}

public struct KCollision
{
	public void Invalidate() {}
}
