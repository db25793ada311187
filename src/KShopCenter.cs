using SimpleJSON;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The shop catalogue read from Resources/ShopData.json: one entry per product name holding its productInfo.
/// </summary>
public class KShopCenter
{
	public const string PATH = "ShopData";
	/// <summary>
	/// The tip tween the next month pack shows once.
	/// </summary>
	public static Tweener Hotween = null;
	public static float Price = 0f;

	public static JSONNode Json
	{
		get
		{
			return JSON.Parse(((TextAsset)Resources.Load(PATH)).text);
		}
	}

	/// <summary>
	/// Reads the productInfo of a catalogue entry; without an entry the given info stays.
	/// </summary>
	public static KShopProduct.ProductInfo LoadPackInfo(JSONObject node, KShopProduct.ProductInfo info)
	{
		return node == null ? info : node["productInfo"].Deserialize<KShopProduct.ProductInfo>();
	}

	public static string DescriptionTranslate(string key)
	{
		return Localization.Get(key);
	}
}
