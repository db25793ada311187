using UnityEngine;

public class KLoadingWidget : KNGUIWidget
{
	// Loading progress; loading is complete when it reaches CurPercent.
	public float Percent;
	public float CurPercent = 100f;
	public GameObject _closeBtn;
	public UILabel _marquee;

	public void MarqueeScrollSet (string text)
	{
		_marquee.text = text;
		_marquee.gameObject.SetActive (true);
	}
}
