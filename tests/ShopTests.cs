/*
 * Exercises the shop against the server set up by NetTests. Products are created as components and
 * handed to a shop built inactive, and the catalogue is read from the src folder beside the tests.
 * Each test buys, upgrades, saves, loads or reprices products and checks counts, descriptions and
 * the coin balance kept in PlayerPrefs.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
	NetTests net = new NetTests();

	public void Dispose() { net.Dispose(); }

	// NetTests' own set-up: the game-server stand-in, the game pointed at it, and a signed-in account with 1000 coins
	void ServeAndSignIn()
	{
		net.Serve();
		NetTests.SignIn();
	}

	/// <summary>
	/// Runs the call with a callback through NetTests.Await and returns the code it reported; 0 is
	/// success in the tests below.
	/// </summary>
	static int Await(Action<Action<int, string>> call) => NetTests.Await(call).code.Value;

	static T Product<T>(string name, int id) where T : KShopProduct
	{
		T product = new GameObject(name).AddComponent<T>();
		product.itemName = name;
		product.id = id;
		return product;
	}

	/// <summary>
	/// CallerFilePath fills path with this source file's path when no argument is given.
	/// </summary>
	static string Source([CallerFilePath] string path = null) { return path; }

	// The shop as a scene holds it: its fields are set before it wakes and loads the catalogue (found beside
	// this source, wherever the build output is).
	static KShop Shop(params KShopProduct[] products)
	{
		// Two GetDirectoryName calls go from tests/ShopTests.cs up to the folder holding tests, so
		// dataPath becomes that folder's src.
		Application.dataPath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Source())), "src");
		GameObject go = new GameObject("shop");
		// KShop is added and itemGroups set while the object is inactive; activating it afterwards
		// is what lets the shop wake with its groups in place.
		go.SetActive(false);
		KShop shop = go.AddComponent<KShop>();
		shop.itemGroups = new[] { new KShop.ItemGroup { groupName = "all", shopItems = products } };
		go.SetActive(true);
		return shop;
	}

	[Fact]
	public void LoadsCatalogueAndReloadsByIdAndName()
	{
		EngineLoop.Reset();
		KShopProp magnet = Product<KShopProp>("Prop-Magnet", 101);
		KShopPack coins = Product<KShopPack>("Pack-Coin", 201);
		KShop shop = Shop(magnet, coins);
		Assert.Same(shop, KShop.Instance);
		// These values come from the catalogue: the coin pack holds 2000 and is paid in real
		// money, and the magnet starts at its first level's text.
		Assert.Equal(2000, coins.productInfo.packCount);
		Assert.Equal(KShopProduct.MoneyType.Rmb, coins.productInfo.moneyType);
		Assert.Equal("Magnet lasts 5 seconds", magnet.description);
		Assert.Equal(new[] { magnet }, KSingleton<KShopLoadManager>.Instance.props);
		coins.productInfo.packCount = 1;
		magnet.Upgrade();
		shop.Reload(201);
		shop.Reload("Prop-Magnet");
		Assert.Equal(2000, coins.productInfo.packCount);
		Assert.Equal("Magnet lasts 5 seconds", magnet.description);
	}

	[Fact]
	public void BuyWithCoinsChangesCountAndCoinsHatchesEggsAndTooFewCoinsFails()
	{
		EngineLoop.Reset();
		KShopProp magnet = Product<KShopProp>("Prop-Magnet", 101);
		KShopPet dog = Product<KShopPet>("Pet-Dog", 401);
		KShopEgg egg = Product<KShopEgg>("Egg-Pet", 301);
		KShopPack life = Product<KShopPack>("Pack-Life", 203);
		KShopPack coins = Product<KShopPack>("Pack-Coin", 201);
		egg.giveItems = new KShopProduct[] { magnet, dog, coins };
		// Weights 0, 1, 0 leave the dog as the only possible result of opening the egg.
		egg.giveItemWeights = new[] { 0, 1, 0 };
		KShop shop = Shop(magnet, dog, egg, life, coins);
		ServeAndSignIn();
		// From 1000 coins: the magnet costs 100 (900 left) and the egg 500 (400 left).
		Assert.Equal(0, Await(cb => shop.BuyProduct(magnet, cb)));
		Assert.Equal(1, magnet.currentCount);
		Assert.Equal(900, PlayerPrefs.GetInt("coin"));
		Assert.Equal(0, Await(cb => shop.BuyProduct(egg, cb)));
		Assert.Same(dog, egg.openPet);
		Assert.Equal(400, PlayerPrefs.GetInt("coin"));
		// Re-weighted to the coin pack only, hatching again adds its 2000 coins: 400 + 2000 =
		// 2400.
		egg.giveItemWeights = new[] { 0, 0, 1 };
		egg.Hatch();
		Assert.Equal(2400, PlayerPrefs.GetInt("coin"));
		// The life pack fails with -3 on too few coins and changes neither its count nor the
		// balance.
		Assert.Equal(-3, Await(cb => shop.BuyProduct(life, cb)));
		Assert.Equal(0, life.currentCount);
		Assert.Equal(2400, PlayerPrefs.GetInt("coin"));
	}

	[Fact]
	public void UpgradeToNextLevelAndToFull()
	{
		EngineLoop.Reset();
		KShopProp magnet = Product<KShopProp>("Prop-Magnet", 101);
		KShopPlayer runner = Product<KShopPlayer>("Player-Runner", 1);
		KShop shop = Shop(magnet, runner);
		ServeAndSignIn();
		// Magnet upgrade 100 (1000 → 900), full upgrade of the runner 400 (900 → 500), second
		// magnet upgrade 100 (500 → 400).
		Assert.Equal(0, Await(cb => shop.UpgradeProduct(magnet, cb)));
		Assert.Equal("Magnet lasts 8 seconds", magnet.description);
		Assert.Equal(900, PlayerPrefs.GetInt("coin"));
		Assert.Equal(0, Await(cb => shop.UpgradeFullProduct(runner, cb)));
		Assert.Equal("Runs faster", runner.description);
		Assert.Equal(500, PlayerPrefs.GetInt("coin"));
		Assert.Equal(0, Await(cb => shop.UpgradeProduct(magnet, cb)));
		Assert.Equal("Magnet lasts 12 seconds", magnet.description);
		// at the top level (the server's is higher) the shop refuses and sends nothing
		Assert.Equal(-5, Await(cb => shop.UpgradeProduct(magnet, cb)));
		Assert.Equal(-5, Await(cb => shop.UpgradeFullProduct(magnet, cb)));
		Assert.Equal("Magnet lasts 12 seconds", magnet.description);
		Assert.Equal(400, PlayerPrefs.GetInt("coin"));
	}

	[Fact]
	public void RealMoneyPurchaseAnsweredUnpaidFailsAndOnlyPaidCounts()
	{
		EngineLoop.Reset();
		KShopPack coins = Product<KShopPack>("Pack-Coin", 201);
		KShopPack gift = Product<KShopPack>("Pack-Gift", 204);
		KShop shop = Shop(coins, gift);
		ServeAndSignIn();
		// BuyProduct sends a real-money product to billing, not to the server's coin buy
		Assert.Equal(1, Await(cb => shop.BuyProduct(gift, cb)));
		Assert.Equal("204", KyBuyManager.lastProduct);
		Assert.Equal(0, gift.currentCount);
		Assert.Equal(1000, PlayerPrefs.GetInt("coin"));
		// code starts at -1 so the assertion shows the callback ran and reported 1, the unpaid
		// answer.
		int code = -1;
		shop.BuyRmbProduct(coins, (c, e) => code = c);
		Assert.Equal("201", KyBuyManager.lastProduct);
		Assert.Equal(1, code);
		shop.OnPurchaseSucceeded(201);
		Assert.Equal(0, coins.currentCount);
		// paid is static, so it is reset in finally to keep later tests unpaid even if the call
		// throws.
		KyBuyManager.paid = true;
		try
		{
			shop.BuyRmbProduct(coins, (c, e) => code = c);
		}
		finally
		{
			KyBuyManager.paid = false;
		}
		Assert.Equal(0, code);
		Assert.Equal(2000, coins.currentCount);
	}

	[Fact]
	public void SaveThenLoadKeepsValues()
	{
		EngineLoop.Reset();
		KShopProp magnet = Product<KShopProp>("Prop-Magnet", 101);
		KShopPack coins = Product<KShopPack>("Pack-Coin", 201);
		Shop(magnet, coins);
		magnet.iconName = "magnet";
		magnet.Upgrade();
		KLog.Clear();
		magnet.Save();
		// every level is saved, and the icon keeps its name
		Assert.Contains("Magnet lasts 5 seconds", KLog._logStringBuilder.ToString());
		Assert.Equal("magnet", magnet.iconName);
		magnet.Load();
		coins.Save();
		coins.Load();
		Assert.Equal(2000, coins.productInfo.giveCount);
		Assert.Equal("Magnet lasts 8 seconds", magnet.description);
		Assert.Equal(KShopProduct.MoneyType.Coin, magnet.productInfo.moneyType);
		Assert.Equal(2000, coins.productInfo.packCount);
		Assert.Equal(6f, coins.appleProductInfo.packPrice);
		Assert.Equal(KShopProduct.MoneyType.Rmb, coins.productInfo.moneyType);
	}

	[Fact]
	public void MonthRewardTurnsPacksMonthlyAndShowsTipOnce()
	{
		EngineLoop.Reset();
		KShopPack coins = Product<KShopPack>("Pack-Coin", 201);
		KShopPack stones = Product<KShopPack>("Pack-Stone", 202);
		KShopPack life = Product<KShopPack>("Pack-Life", 203);
		stones.packType = KShopPack.PackType.Stone;
		life.packType = KShopPack.PackType.Life;
		Shop(coins, stones, life);
		KMetrics.reported.Clear();
		Tweener tip = HOTween.To(coins.transform, 1f, new TweenParms());
		tip.Pause();
		// The tip tween is paused and handed to KShopCenter; the first month reward must resume it
		// and clear the reference, so the tip shows once.
		KShopCenter.Hotween = tip;
		coins.monthRewarded = true;
		// Setting monthRewarded turns the coin pack into its monthly form: price 30 and 60000
		// coins given.
		Assert.Equal(KShopPack.PackType.CoinMonth, coins.packType);
		Assert.Equal(30f, coins.productInfo.packPrice);
		Assert.Equal(60000, coins.productInfo.giveCount);
		Assert.False(tip.isPaused);
		Assert.Null(KShopCenter.Hotween);
		stones.monthRewarded = true;
		life.monthRewarded = true;
		Assert.Equal(KShopPack.PackType.StoneMonth, stones.packType);
		Assert.Equal(900, stones.productInfo.giveCount);
		// The life pack has no monthly form, keeps its type and reports nothing, so only the coin
		// and stone names are reported.
		Assert.Equal(KShopPack.PackType.Life, life.packType);
		Assert.Equal(new[] { "MongthCoin", "MongthStone" }, KMetrics.reported);
	}

	[Fact]
	public void GemFirstReordersPackTypes()
	{
		EngineLoop.Reset();
		KShopPack[] packs = { Product<KShopPack>("Pack-Coin", 201), Product<KShopPack>("Pack-Stone", 202), Product<KShopPack>("Pack-Life", 203), Product<KShopPack>("Pack-Gift", 204) };
		Shop(packs);
		// gemFirst is static and set back to false at the end; the same four packs read different
		// types under each value.
		KShopPack.gemFirst = true;
		Assert.Equal(new[] { KShopPack.PackType.Life, KShopPack.PackType.Coin, KShopPack.PackType.Stone, KShopPack.PackType.Gift2 }, System.Array.ConvertAll(packs, p => p.packType));
		KShopPack.gemFirst = false;
		Assert.Equal(new[] { KShopPack.PackType.Stone, KShopPack.PackType.Life, KShopPack.PackType.Coin, KShopPack.PackType.Gift1 }, System.Array.ConvertAll(packs, p => p.packType));
	}
}
