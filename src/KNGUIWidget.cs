using UnityEngine;
using System;

public class KNGUIWidget : MonoBehaviour
{
	// The panel the widget draws into.
	protected UIPanel panel;

	public virtual void Open ()
	{
	}

	public virtual void Close ()
	{
		gameObject.SetActive (false);
	}

	public void CloseWidget ()
	{
		Close ();
	}

	public virtual void OnEnable ()
	{
		Open ();
	}

	// A click on the child runs the handler (NGUI delivers it to the child's UIEventListener).
	public void AddCheckClickEvent (string childName, Action<GameObject> handler)
	{
		AddCheckClickEvent (transform.FindChild (childName).gameObject, handler);
	}

	public void AddCheckClickEvent (GameObject go, Action<GameObject> handler)
	{
		UIEventListener.Get (go).onClick = handler;
	}

	// The handler gets param instead of the clicked child.
	public void AddCheckClickEvent (Transform child, Action<GameObject> handler, GameObject param)
	{
		UIEventListener.Get (child.gameObject).onClick = delegate { handler (param); };
	}
}
