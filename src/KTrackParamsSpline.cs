/*
 * Track parameters subclass that adds nothing to KTrackParams.
 */
using UnityEngine;

public class KTrackParamsSpline : KTrackParams
{
}
