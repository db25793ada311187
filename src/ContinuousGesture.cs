/*
 * Declares an abstract Gesture subtype that adds no members beyond its empty constructor.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////

public abstract class ContinuousGesture : Gesture
{
	#region Protected/Internal Constructor

	/// <summary>
	/// Being protected, only derived gesture classes can call it.
	/// </summary>
	protected ContinuousGesture()
	{
	}

	#endregion
}

/////////////////////////////////////////////////////////////////////////////////////
