using UnityEngine;

/// <summary>
/// Localization pulls in data from Localization by matching the key.
/// Keep in mind that as you change the active language, or update your localization data, the labels linked's value will also change.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Localize")]
[RequireComponent(typeof(UIWidget))]
public class UILocalize : MonoBehaviour
{
	/// <summary>
	/// Key matched against the Localization data; the label text follows it when the language or
	/// the data changes.
	/// </summary>
	public string key;

	bool mStarted = false;

	/// <summary>
	/// Localization text.
	/// </summary>

	public string value { set { GetComponent<UILabel>().text = value; } }

	void OnEnable() { if (mStarted) OnLocalize(); }

	void Start ()
	{
		mStarted = true;
		OnLocalize();
	}

	void OnLocalize()
	{
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}
