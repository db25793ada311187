/*
 * A lazily created singleton: the first read of instance makes one if none is held. HideLoading
 * only deactivates the object.
 */
using UnityEngine;


public class KLoadingView : MonoBehaviour
{
	private static KLoadingView _instance;

	public static KLoadingView instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("KLoadingView").AddComponent<KLoadingView>();
			return _instance;
		}
	}

	public void HideLoading()
	{
		this.gameObject.SetActive(false);
	}
}
