/*
 * Instance is whichever KSystem woke last. mW is the widget controller used to open widgets.
 */
using UnityEngine;

public class KSystem : MonoBehaviour
{
	public static KSystem Instance;
	public KNGUIController mW;

	void Awake ()
	{
		Instance = this;
	}
}
