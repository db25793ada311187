/*
 * Track parameters subclass whose Start and Update methods are empty.
 */
using UnityEngine;

public class KTrackParamsLinear : KTrackParams
{

    void Start()
    {

    }

    void Update()
    {

    }
}
