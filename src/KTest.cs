/*
 * Holds two static tuning values, detMove and upAddition, for other code to read or set.
 */
using UnityEngine;

public class KTest : MonoBehaviour 
{
    public static float detMove;
	public static float upAddition = 0;
}
