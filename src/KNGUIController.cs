using UnityEngine;

public class KNGUIController : MonoBehaviour
{
	public KNGUIWidget _W;

	void Awake ()
	{
		_W = GetComponent<KNGUIWidget> ();
	}

	// Shows the widget prefab Resources/UI/<type> under parent; its OnEnable opens it.
	public KNGUIWidget OpenWidget (eWidgetType type, Transform parent)
	{
		GameObject go = (GameObject)Instantiate (Resources.Load ("UI/" + type));
		go.transform.parent = parent;
		_W = go.GetComponent<KNGUIWidget> ();
		return _W;
	}
}
