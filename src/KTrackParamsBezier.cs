/*
 * Track parameters adding a Bezier subdivision count that defaults to 40.
 */
using UnityEngine;

public class KTrackParamsBezier : KTrackParams
{
	public int subdivision = 40;
}
