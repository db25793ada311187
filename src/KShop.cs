/*
 * Builds the shop catalogue from serialized item groups, loading each product's data from
 * KShopCenter.Json, and indexes products by id, by name and by kind. Purchases go to the server
 * through KUser or, for real-money products, to KyBuyManager; upgrades go through KUser. Only one
 * buy and one upgrade are tracked at a time: the callback is stored, and the Finish methods apply
 * the result to the product, then clear the callback and call it. Awake sets Instance and loads
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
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
			// An empty prefix makes each product's catalogue key its itemName alone, the same key
			// Reload uses.
			this.Load(string.Empty);
		}
		
		/// <summary>
		/// Loads each product from the catalogue entry named path + itemName.
		/// </summary>
		public void Load(string path)
		{
			foreach (KShopProduct product in this.shopItems)
			{
				KShop.LoadProduct(product, path + product.itemName);
			}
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
	
	/// <summary>
	/// Product of the pending buy; FinishPurchase matches billing results against its id.
	/// </summary>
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
		List<KShopProduct> products = new List<KShopProduct>();
		foreach (ItemGroup group in this.itemGroups)
		{
			group.Load();
			products.AddRange(group.shopItems);
		}
		// The maps are rebuilt from scratch, and a product sharing an id or name with an earlier
		// one replaces it.
		this._allIDProducts.Clear();
		this._allNameProducts.Clear();
		foreach (KShopProduct product in products)
		{
			this._allIDProducts[product.id] = product;
			this._allNameProducts[product.itemName] = product;
		}
		// OfType keeps products of each kind and its subclasses, in group order.
		this._shopEggs = products.OfType<KShopEgg>().ToArray();
		this._shopPets = products.OfType<KShopPet>().ToArray();
		this._shopPlayers = products.OfType<KShopPlayer>().ToArray();
		this._shopProps = products.OfType<KShopProp>().ToArray();
		KShopPack[] packs = products.OfType<KShopPack>().ToArray();
		this._lifePacks = Array.FindAll(packs, p => p.packType == KShopPack.PackType.Life);
		// Every pack type from Gift1 onward counts as a gift pack.
		this._giftPacks = Array.FindAll(packs, p => p.packType >= KShopPack.PackType.Gift1);
		this._coinPacks = Array.FindAll(packs, p => p.packType == KShopPack.PackType.Coin || p.packType == KShopPack.PackType.CoinMonth);
		this._stonePacks = Array.FindAll(packs, p => p.packType == KShopPack.PackType.Stone || p.packType == KShopPack.PackType.StoneMonth);
		KSingleton<KShopLoadManager>.Instance.packArray = packs;
		KSingleton<KShopLoadManager>.Instance.props = this._shopProps;
	}
	
	private static void LoadProduct(KShopProduct product, string key)
	{
		JSONObject node = KShopCenter.Json[key] as JSONObject;
		// Both price infos are read from the same catalogue node, each passing its current value
		// to LoadPackInfo.
		product.productInfo = KShopCenter.LoadPackInfo(node, product.productInfo);
		product.appleProductInfo = KShopCenter.LoadPackInfo(node, product.appleProductInfo);
		// Runs the product's own Load once its info is in place.
		product.Load();
	}
	
	/// <summary>
	/// 重载指定固定ID的商品数据
	/// </summary>
	/// <param name="id">指定的商品固定ID</param>
	public void Reload(int id)
	{
		// An id or name that was not loaded throws from the dictionary lookup.
		this.Reload(this._allIDProducts[id].itemName);
	}
	
	/// <summary>
	/// 重载指定固定名称的商品数据
	/// </summary>
	/// <param name="name">指定的商品固定名称</param>
	public void Reload(string name)
	{
		KShop.LoadProduct(this._allNameProducts[name], name);
	}
	
	/// <summary>
	/// 重载整个商店数据
	/// </summary>
	public void ReloadAll()
	{
		this.Load();
	}
	
	/// <summary>
	/// 购买商品
	/// </summary>
	public void BuyProduct(KShopProduct product, Action<int, string> callback)
	{
		if (product.productInfo.moneyType == KShopProduct.MoneyType.Rmb)
		{
			this.BuyRmbProduct(product, callback);
			return;
		}
		this._buyCallback = callback;
		this._buyingProduct = product;
		// The type checks run in order and the first match wins; a product matching none is bought
		// as Prop.
		KPacketBuy.BuyType buyType = KPacketBuy.BuyType.Prop;
		if (product is KShopRevive)
		{
			buyType = KPacketBuy.BuyType.Revive;
		}
		else if (product is KShopPlayer)
		{
			buyType = KPacketBuy.BuyType.Player;
		}
		else if (product is KShopEgg)
		{
			buyType = KPacketBuy.BuyType.DrawPet;
		}
		// The server is asked for packCount units, and its code and error come back through
		// FinishBuyProduct.
		KUser.Buy(buyType, product.id, product.productInfo.packCount, (code, error) => this.FinishBuyProduct(product, code, error));
	}

	/// <summary>
	/// Purchase paid in real money, with the result reported via the billing callbacks below.
	/// </summary>
	public void BuyRmbProduct(KShopProduct product, System.Action<int, string> callback)
	{
		this._buyCallback = callback;
		this._buyingProduct = product;
		// The billing result is turned into the same success or failure calls that billing reports
		// use, so it passes through FinishPurchase's id check.
		KyBuyManager.BuyProduct(product.id.ToString(), paid => {
			if (paid)
			{
				this.OnPurchaseSucceeded(product.id);
			}
			else
			{
				this.OnPurchaseFailed(product.id);
			}
		});
	}

	private void FinishBuyProduct(KShopProduct product, int code, string error)
	{
		if (code == (int)KNetPacket.ErrorCode.None)
		{
			// Example: a currentCount of 3 with packCount 5 becomes 8; an egg then hatches at
			// once.
			product.currentCount = product.currentCount + product.productInfo.packCount;
			product.itemLocked = false;
			if (product is KShopEgg)
			{
				((KShopEgg)product).Hatch();
			}
		}
		// The callback is taken and cleared before it is called, so a callback that starts another
		// purchase keeps its new state.
		System.Action<int, string> callback = this._buyCallback;
		this._buyCallback = null;
		this._buyingProduct = null;
		if (callback != null)
		{
			callback(code, error);
		}
	}
	
	/// <summary>
	/// 升级商品
	/// </summary>
	public void UpgradeProduct(KShopUpgradeProduct product, Action<int, string> callback)
	{
		this._upgradeCallback = callback;
		// full 0 asks for one level; UpgradeFullProduct passes 1.
		KShop.Upgrade(product, 0, (code, error) => this.FinishUpgradeProduct(product, code, error));
	}
	
	public void UpgradeFullProduct(KShopUpgradeProduct product, Action<int, string> callback)
	{
		this._upgradeCallback = callback;
		KShop.Upgrade(product, 1, (code, error) => this.FinishUpgradeFullProduct(product, code, error));
	}
	
	/// <summary>
	/// Each Full upgrade type follows its one-level type. At the top level nothing is sent and the
	/// upgrade is answered Refused.
	/// </summary>
	private static void Upgrade(KShopUpgradeProduct product, int full, Action<int, string> finish)
	{
		if (product.isMaxLevel)
		{
			// The refusal goes through finish like a server reply, so the stored callback is still
			// called.
			finish((int)KNetPacket.ErrorCode.Refused, KNetPacket._errorTable[(int)KNetPacket.ErrorCode.Refused]);
			return;
		}
		// Pet is tested before Player, and anything else is upgraded as Prop.
		KPacketUpgrade.UpgradeType type = product is KShopPet ? KPacketUpgrade.UpgradeType.Pet : product is KShopPlayer ? KPacketUpgrade.UpgradeType.Player : KPacketUpgrade.UpgradeType.Prop;
		KUser.Upgrade(type + full, product.id, finish);
	}
	
	/// <summary>
	/// Only a success changes the product; the callback hears every code.
	/// </summary>
	public void FinishUpgradeProduct(KShopProduct product, int code, string error)
	{
		if (code == (int)KNetPacket.ErrorCode.None)
		{
			((KShopUpgradeProduct)product).Upgrade();
		}
		this.FinishUpgrade(code, error);
	}
	
	public void FinishUpgradeFullProduct(KShopProduct product, int code, string error)
	{
		if (code == (int)KNetPacket.ErrorCode.None)
		{
			((KShopUpgradeProduct)product).UpgradeFull();
		}
		this.FinishUpgrade(code, error);
	}
	
	private void FinishUpgrade(int code, string error)
	{
		System.Action<int, string> callback = this._upgradeCallback;
		this._upgradeCallback = null;
		if (callback != null)
		{
			callback(code, error);
		}
	}
	
	/// <summary>
	/// Without billing the real-money products stay locked.
	/// </summary>
	public void OnBillingSupported(bool supported)
	{
		foreach (KShopProduct product in this._allIDProducts.Values)
		{
			if (product.productInfo.moneyType == KShopProduct.MoneyType.Rmb)
			{
				// Example: with billing unsupported every Rmb product is set locked; with billing
				// supported they are set unlocked.
				product.itemLocked = !supported;
			}
		}
	}
	
	/// <summary>
	/// Billing results arrive by product ID and are matched against the product being bought.
	/// </summary>
	public void OnPurchaseCancelled(int productID)
	{
		// Cancelled reports code 2 and failed reports code 1, beside ErrorCode.None for success.
		this.FinishPurchase(productID, 2, "Purchase cancelled");
	}
	
	public void OnPurchaseFailed(int productID)
	{
		this.FinishPurchase(productID, 1, "Purchase failed");
	}
	
	public void OnPurchaseSucceeded(int productID)
	{
		this.FinishPurchase(productID, (int)KNetPacket.ErrorCode.None, null);
	}
	
	private void FinishPurchase(int productID, int code, string error)
	{
		// A result for another product, or one that arrives with no purchase pending, is dropped
		// and no callback runs.
		if (this._buyingProduct != null && this._buyingProduct.id == productID)
		{
			this.FinishBuyProduct(this._buyingProduct, code, error);
		}
	}
	
	private void Awake()
	{
		KShop.Instance = this;
		// Loading in Awake fills the maps so they are ready by the time Start methods run.
		this.Load();
	}
	
	private void OnEnable()
	{
	}
}
