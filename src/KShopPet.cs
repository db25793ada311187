/*
 * Pet shop product with three description texts that leaves all loading to KShopUpgradeProduct.
 */
using UnityEngine;
using SimpleJSON;


public class KShopPet : KShopUpgradeProduct
{
    public string abilityDescription;
    public string rarityDescription;
    public string relationDescription;

    public override void Load()
    {
        base.Load();
    }
}
