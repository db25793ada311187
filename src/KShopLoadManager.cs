/// <summary>
/// The loaded packs and props, filled by KShop.Load.
/// </summary>
public class KShopLoadManager
{
	public KShopPack[] packArray = new KShopPack[0];
	public KShopProp[] props = new KShopProp[0];
}
