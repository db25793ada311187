using System;
using System.Collections.Generic;
using UnityEngine;

public class KShop : MonoBehaviour
{
	#region [ static ]
	/// <summary>
	/// Single shop instance set up at runtime.
	/// </summary>
	public static KShop Instance = null;
	#endregion	
	
	#region [ property ]
	public ItemGroup[] itemGroups;
	#endregion
	
	#region [ ItemGroup ]
	[Serializable]
	public class ItemGroup
	{
		/// <summary>
		/// 组名
		/// </summary>
		public string groupName;
		/// <summary>
		/// 显示的名称
		/// </summary>
		public string displayName;
		/// <summary>
		/// 商品列表
		/// </summary>
		public KShopProduct[] shopItems;
		
		public void Load()
		{
		}
		
		public void Load(string path)
		{
		}
	}
	#endregion
	
	#region [ 购买及升级 ]
	/// <summary>
	/// Only one buy and one upgrade callback are held, so a second request replaces the first
	/// before it finishes.
	/// </summary>
	private System.Action<int, string> _buyCallback = null;
	private System.Action<int, string> _upgradeCallback = null;
	
	private KShopProduct _buyingProduct = null;
	private KShopProduct _upgradingProduct = null;
	
	private KShopProduct _recommandProduct = null;
	#endregion

	#region [ 产品相关 ]
	//产品映射
	private Dictionary<int, KShopProduct> _allIDProducts = new Dictionary<int, KShopProduct>();
	private Dictionary<string, KShopProduct> _allNameProducts = new Dictionary<string, KShopProduct>();
	
	private KShopEgg[] _shopEggs;
	private KShopPet[] _shopPets;
	private KShopPlayer[] _shopPlayers;
	private KShopProp[] _shopProps;
	/// <summary>
	/// Packs are split by kind into life, gift, coin and stone arrays.
	/// </summary>
	private KShopPack[] _lifePacks;
	private KShopPack[] _giftPacks;
	private KShopPack[] _coinPacks;
	private KShopPack[] _stonePacks;
	#endregion
	
	/// <summary>
	/// 加载商店物品组
	/// </summary>
	public void Load()
	{
	}
	
	/// <summary>
	/// 重载指定固定ID的商品数据
	/// </summary>
	/// <param name="id">指定的商品固定ID</param>
	public void Reload(int id)
	{
	}
	
	/// <summary>
	/// 重载指定固定名称的商品数据
	/// </summary>
	/// <param name="name">指定的商品固定名称</param>
	public void Reload(string name)
	{
	}
	
	/// <summary>
	/// 重载整个商店数据
	/// </summary>
	public void ReloadAll()
	{
	}
	
	/// <summary>
	/// 购买商品
	/// </summary>
	public void BuyProduct(KShopProduct product, Action<int, string> callback)
	{

	}

	/// <summary>
	/// Purchase paid in real money, with the result reported via the billing callbacks below.
	/// </summary>
	public void BuyRmbProduct(KShopProduct product, System.Action<int, string> callback)
	{

	}

	private void FinishBuyProduct(KShopProduct product, int code, string error)
	{

	}
	
	/// <summary>
	/// 升级商品
	/// </summary>
	public void UpgradeProduct(KShopUpgradeProduct product, Action<int, string> callback)
	{
	}
	
	public void UpgradeFullProduct(KShopUpgradeProduct product, Action<int, string> callback)
	{
	}
	
	public void FinishUpgradeProduct(KShopProduct product, int code, string error)
	{
	}
	
	public void FinishUpgradeFullProduct(KShopProduct product, int code, string error)
	{
	}
	
	public void OnBillingSupported(bool supported)
	{
	}
	
	/// <summary>
	/// Billing results arrive by product ID and are matched against the product being bought.
	/// </summary>
	public void OnPurchaseCancelled(int productID)
	{
	}
	
	public void OnPurchaseFailed(int productID)
	{
	}
	
	public void OnPurchaseSucceeded(int productID)
	{
	}
	
	private void Awake()
	{
	}
	
	private void OnEnable()
	{
	}
}
