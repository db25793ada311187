using UnityEngine;
using System;

public class KUIGuideWidget : KNGUIWidget
{
	Transform _trigger;
	private Action<GameObject> gc;

	public event Action<GameObject> ClickAction
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add { gc += value; }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove { gc -= value; }
	}

	public override void Open ()
	{
	}

	public void Open (GameObject go)
	{
		_trigger = go.transform;
		this.gameObject.SetActive (true);
	}

	public override void Close ()
	{
		this.gameObject.SetActive (false);
	}

	void ClickTrigger (GameObject button)
	{
		Debug.Log (gc);
		Debug.Log (gc.GetInvocationList ());
		gc (button);
		this.Close ();
	}

	public override void OnEnable ()
	{
		AddCheckClickEvent (transform.FindChild ("fullScreen"), this.ClickTrigger, _trigger.gameObject);
	}
}
