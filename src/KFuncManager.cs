/*
 * Publishes the scene instance and caches every KFunc on its GameObject.
 */
using UnityEngine;

public class KFuncManager : MonoBehaviour
{
	
	public static KFuncManager Instance;
	KFunc[] _functionObjs;

	void Awake ()
	{
		Instance = this;
		_functionObjs = GetComponents<KFunc>();
	}
}
