/*
 * Track parameters adding a cubic subdivision count that defaults to 20.
 */
using UnityEngine;

public class KTrackParamsCubic : KTrackParams
{
	public int subdivision = 20;
}
