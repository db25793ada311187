using UnityEngine;

public class KNGUIController : MonoBehaviour
{
	public KNGUIWidget _W;

	void Awake ()
	{
		_W = GetComponent<KNGUIWidget> ();
	}

	// Opens the widget prefab Resources/UI/<type> under parent.
	public KNGUIWidget OpenWidget (eWidgetType type, Transform parent)
	{
		GameObject go = (GameObject)Instantiate (Resources.Load ("UI/" + type));
		go.transform.parent = parent;
		_W = go.GetComponent<KNGUIWidget> ();
		_W.Open ();
		return _W;
	}
}
