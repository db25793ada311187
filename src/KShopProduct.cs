/*
 * Base shop product that keeps the price, count and currency in productInfo and appleProductInfo.
 * Load copies those values from both infos and resets the in-memory count. Save rebuilds both
 * infos from productInfo's four fields, and the currentRmbPrice setter turns a dollar price string
 * into packPrice on both infos.
 */
using System;
using SimpleJSON;
public class KShopProduct : KShopItem
{
    [Serializable]
    public class ProductInfo
    {
        public int giveCount;
        public int packCount;
        public float packPrice;
        public MoneyType moneyType;
    }
    public enum MoneyType
    {
        Coin,
        Stone,
        Rmb
    }
    public int id;
    public string iconName;
    public KShopProduct.ProductInfo productInfo;
    public KShopProduct.ProductInfo appleProductInfo;
    public KShopProduct.ProductInfo androidProductInfo;
    private int _boughtCount;
    private int _currentCount;
    private int _giveCount;
    private int _packCount;
    private float _packPrice;
    private string _rmbPrice;
    private KShopProduct.MoneyType _moneyType;
    /// <summary>
    /// Setting the count also saves it to PlayerPrefs under nameKey, while LoadCount changes only
    /// the field.
    /// </summary>
    public int currentCount
    {
        get
        {
            return this._currentCount;
        }
        set
        {
            this._currentCount = value;
            UnityEngine.PlayerPrefs.SetInt(this.nameKey, this._currentCount);
        }
    }
    
    public string currentRmbPrice
    {
        set
        {
            this._rmbPrice = value;
            // These writes use KShopCenter.Price, not the assigned value, which only feeds the
            // parse below.
            JSonUtils.SetValue(this.appleProductInfo, "packPrice", string.Format("${0}", KShopCenter.Price));
            JSonUtils.SetValue(this.productInfo, "rmbPrice", string.Format("${0}", KShopCenter.Price));
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The dollar sign is stripped before parsing, so "$4.99" gives 4.99f on both
                    // infos. A failed parse is logged and leaves the previous prices in place.
                    this.productInfo.packPrice = float.Parse(this._rmbPrice.Replace("$", string.Empty));
                    this.appleProductInfo.packPrice = this.productInfo.packPrice;
                }
            }
            catch (Exception ex)
            {
                KLog.LogWarning(ex);
            }
        }
    }
    public void LoadCount(int count)
    {
        this._currentCount = count;
    }
    public override void Load()
    {
        JSonUtils.Set(this, "packCount", JSonUtils.GetValue(this.productInfo, "packCount").AsInt);
        JSonUtils.Set(this, "packCount", JSonUtils.GetValue(this.appleProductInfo, "packCount").AsInt);
        JSonUtils.Set(this, "packPrice", JSonUtils.GetValue(this.productInfo, "packPrice").AsFloat);
        JSonUtils.Set(this, "packPrice", JSonUtils.GetValue(this.appleProductInfo, "packPrice").AsFloat);
        // The stored currency name is matched ignoring case, so "stone" gives Stone. A name other
        // than Coin, Stone or Rmb makes Enum.Parse throw.
        JSonUtils.Set(this, "moneyType", (KShopProduct.MoneyType)Enum.Parse(typeof(KShopProduct.MoneyType), JSonUtils.GetValue(this.productInfo, "moneyType").Value, true));
        JSonUtils.Set(this, "moneyType", (KShopProduct.MoneyType)Enum.Parse(typeof(KShopProduct.MoneyType), JSonUtils.GetValue(this.appleProductInfo, "moneyType").Value, true));
        // Resets the count in memory only, and the value saved in PlayerPrefs stays as it is.
        this.LoadCount(0);
        dbg("LoadProductData: " + this.productInfo.ToJSON(0));
    }
    public override void Save()
    {
        JSONObject json = new JSONObject();
        json.Add("giveCount", new JSONData(this.productInfo.giveCount));
        json.Add("packCount", new JSONData(this.productInfo.packCount));
        json.Add("packPrice", new JSONData(this.productInfo.packPrice));
        json.Add("moneyType", new JSONData(this.productInfo.moneyType.ToString()));
        // productInfo and appleProductInfo are both rebuilt from the same four keys.
        this.productInfo = json.Deserialize<KShopProduct.ProductInfo>();
        this.appleProductInfo = json.Deserialize<KShopProduct.ProductInfo>();
        dbg("SaveProductData: " + this.productInfo.ToJSON(1));
    }
}
