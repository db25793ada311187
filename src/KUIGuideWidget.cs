/*
 * A guide overlay opened over a given object: it remembers that object, activates itself and, on
 * enable, registers a click check on its full-screen child tied to the object. A click runs every
 * subscribed click handler with the clicked button and then hides the overlay.
 */
using UnityEngine;
using System;

public class KUIGuideWidget : KNGUIWidget
{
	Transform _trigger;
	private Action<GameObject> _clickAction;

	public event Action<GameObject> ClickAction
	{
		// Synchronized accessors lock on this instance, so concurrent adds and removes don't lose
		// handlers.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add { _clickAction += value; }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove { _clickAction -= value; }
	}

	public override void Open ()
	{
	}

	public void Open (GameObject go)
	{
		// The trigger is stored before activation because SetActive(true) runs OnEnable, which
		// reads it.
		_trigger = go.transform;
		this.gameObject.SetActive (true);
	}

	public override void Close ()
	{
		this.gameObject.SetActive (false);
	}

	void ClickTrigger (GameObject button)
	{
		Debug.Log (_clickAction);
		Debug.Log (_clickAction.GetInvocationList ());
		_clickAction (button);
		this.Close ();
	}

	public override void OnEnable ()
	{
		AddCheckClickEvent (transform.FindChild ("fullScreen"), this.ClickTrigger, _trigger.gameObject);
	}
}
