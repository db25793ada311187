using UnityEngine;
using SimpleJSON;

// 商店的类，人物类型
public class KShopPlayer : KShopUpgradeProduct
{
	// The specific description of role ability
	public string abilityDescription;

	/// <summary>
	/// These are the same three description fields as KShopPet. Nothing shown here fills them.
	/// </summary>
	public string rarityDescription;

	// Description for teams
	public string relationDescription;

	void Start () {
	}

	void Update () {
	}
}
