/*
 * EMPTY_COLOR has all four channels at zero, including alpha, so it is fully transparent.
 */
using UnityEngine;

public class KConstant
{
	public static readonly Color EMPTY_COLOR = new Color(0, 0, 0, 0);
}
