/*
 * SetMessage fills the Title, Content and Button1 labels from a WidgetParam and makes Button1
 * close the widget. StartGameWidget holds the start screen's shop handler.
 */
using UnityEngine;

public class KMessageWidget : KNGUIWidget
{
	public class WidgetParam
	{
		public string mTitle;
		public string mContent;
		public string mBtnName1;
	}

	public static class StartGameWidget
	{
		// The start screen's shop button: opens the shop.
		public static void ShopButtonCallBack (GameObject button)
		{
			// KSystem.Instance is set in KSystem.Awake, so this works only after a KSystem has
			// woken and its mW has been assigned.
			KSystem.Instance.mW.OpenWidget (eWidgetType.kShopWidget, KSystem.Instance.mW.transform);
		}
	}

	public void SetMessage (WidgetParam param)
	{
		transform.FindChild ("Title").GetComponent<UILabel> ().text = param.mTitle;
		transform.FindChild ("Content").GetComponent<UILabel> ().text = param.mContent;
		transform.FindChild ("Button1").GetComponent<UILabel> ().text = param.mBtnName1;
		AddCheckClickEvent ("Button1", delegate { CloseWidget (); });
	}
}
