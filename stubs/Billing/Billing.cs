// Stand-in for the billing and channel SDKs (LocalAliPayManager, KyBuyManager, KydsdkMgr, UFacade): every purchase answers unpaid unless a test sets paid.
using System;

public static class LocalAliPayManager
{
	public static bool paid;
	public static void BuyCoinsForAndroidAndPC(string title, string price, Action<bool> callback) { callback(paid); }
}

public static class KyBuyManager
{
	public static bool paid;
	public static string lastProduct;
	public static string GetLibaoItemId(int itemId) { return "libao" + itemId; }
	public static void BuyProduct(string productId, Action<bool> callback)
	{
		lastProduct = productId;
		callback(paid);
	}
}

public enum eChannelType { None, YYB }

public class KydsdkMgr
{
	static KydsdkMgr instance = new KydsdkMgr();
	public eChannelType channel;
	public bool mb;
	public static KydsdkMgr Instance() { return instance; }
	public bool isChannelType(eChannelType t) { return channel == t; }
	public bool IsMB() { return mb; }
}

public static class UFacade
{
	public static bool EnablePayUI = true;
}
