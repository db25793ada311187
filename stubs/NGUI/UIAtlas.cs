// Stand-in for NGUI's UIAtlas, UISpriteData, UILabel, UIPanel and Localization.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name;
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
}

public class UIAtlas : MonoBehaviour
{
	public Texture texture;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UILabel : UIWidget
{
	/// <summary>
	/// Plain field: unlike NGUI's text setter, assigning here triggers no relayout.
	/// </summary>
	public string text;
}

public class UIPanel : MonoBehaviour { }

public static class Localization
{
	public static Dictionary<string, string> dictionary = new Dictionary<string, string>();
	public static string Get(string key)
	{
		string v;
		return dictionary.TryGetValue(key, out v) ? v : key;
	}
}
