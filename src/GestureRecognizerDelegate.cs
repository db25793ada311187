/*
 * Declares an abstract MonoBehaviour that subclasses attach as a component and override to answer
 * a yes-or-no check.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////

public abstract class GestureRecognizerDelegate : MonoBehaviour
{
	/// <summary>
	/// Takes a gesture and a finger list; each subclass supplies its own rule for the boolean
	/// result.
	/// </summary>
	public abstract bool CanBegin( Gesture gesture, FingerGestures.IFingerList touches );
}

/////////////////////////////////////////////////////////////////////////////////////
