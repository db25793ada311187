/*
 * Shop product with a list of levels, each giving the price, currency and description for that
 * level. Load reads the level list and the saved level from productInfo and applies the level
 * through LoadLevel, which every upgrade method also uses. Save writes the current level's price
 * and the full level list back into productInfo, then runs the base save under two suffixed icon
 * and description keys.
 */
using System;
using SimpleJSON;
public class KShopUpgradeProduct : KShopProduct
{
    [Serializable]
    public class LevelInfo
    {
        public int requiredMoney;
        public KShopProduct.MoneyType moneyType;
        public string levelDescription;
    }
    public int level;
    public KShopUpgradeProduct.LevelInfo[] levelInfos;
    private int _currLevel;
    private int _maxLevel;
    /// <summary>
    /// _maxLevel is the last index of levelInfos, so with three levels the product is at max once
    /// _currLevel reaches 2.
    /// </summary>
    public bool isMaxLevel { get { return this._currLevel >= this._maxLevel; } }
    /// <summary>
    /// There is no bound check here. LoadLevel indexes levelInfos with the new level, so callers
    /// stay within 0.._maxLevel: at isMaxLevel the shop refuses the upgrade and sends nothing.
    /// </summary>
    public void Upgrade()
    {
        // With three levels and _currLevel at 1, this loads level 2.
        this.LoadLevel(this._currLevel + 1);
    }
    public void UpgradeTo(int lv)
    {
        // Levels above the last index are ignored, and there is no lower check.
        if (lv <= this._maxLevel)
        {
            this.LoadLevel(lv);
        }
    }
    public void UpgradeFull()
    {
        this.LoadLevel(this._maxLevel);
    }
    public void LoadLevel(int lv)
    {
        // With no level list nothing changes, not even _currLevel.
        if (this.levelInfos != null && this.levelInfos.Length > 0)
        {
            this._currLevel = lv;
            JSonUtils.SetValue(base.productInfo, "packPrice", lv.ToString());
            // For example, lv 2 with levelInfos[2].requiredMoney 300 sets packPrice to 300f and
            // takes that level's currency.
            JSonUtils.Set(this, "packPrice", (float)this.levelInfos[this._currLevel].requiredMoney);
            JSonUtils.Set(this, "moneyType", this.levelInfos[this._currLevel].moneyType);
            string text = this.levelInfos[this._currLevel].levelDescription;
            if (!string.IsNullOrEmpty(text))
            {
                // A level's own description wins, and otherwise the product's default
                // descriptionKey is translated.
                this.description = KShopCenter.DescriptionTranslate(text);
            }
            else
            {
                this.description = KShopCenter.DescriptionTranslate(this.descriptionKey);
            }
        }
    }
    public override void Load()
    {
        base.Load();
        JSonUtils.Set(this, "levelInfos", JSonUtils.GetValue(this.productInfo, "levelInfos").AsArray);
        this._maxLevel = this.levelInfos.Length - 1;
        string text = JSonUtils.GetValue(base.productInfo, "level").Value;
        // Without a saved level the current _currLevel is kept, which is 0 on a fresh object,
        // before LoadLevel applies it.
        if (!string.IsNullOrEmpty(text))
        {
            this._currLevel = int.Parse(text);
        }
        this.LoadLevel(this._currLevel);
        dbg("Upgrade _maxLevel=" + this._maxLevel + ", effectiveValue=" + base.productInfo.packPrice);
    }
    public override void Save()
    {
        JSONObject json = new JSONObject();
        json.Add("description", new JSONData(this.description));
        // Price and currency come from the current level, not from productInfo.
        json.Add("packPrice", new JSONData((float)this.levelInfos[this._currLevel].requiredMoney));
        json.Add("moneyType", new JSONData(this.levelInfos[this._currLevel].moneyType.ToString()));
        JSONArray levelsJson = new JSONArray();
        for (int i = 0; i < this.levelInfos.Length; i = i + 1)
        {
            JSONObject levelJson = new JSONObject();
            levelJson.Add("requiredMoney", new JSONData(this.levelInfos[i].requiredMoney));
            levelJson.Add("moneyType", new JSONData(this.levelInfos[i].moneyType.ToString()));
            levelJson.Add("levelDescription", new JSONData(this.levelInfos[i].levelDescription));
            levelsJson.Add(levelJson);
        }
        json.Add("levelInfos", levelsJson);
        json.Add("packCount", new JSONData(base.productInfo.packCount));
        json.Add("packPrice", new JSONData(base.productInfo.packPrice));
        json.Add("moneyType", new JSONData(base.productInfo.moneyType.ToString()));
        base.productInfo = json.Deserialize<KShopProduct.ProductInfo>();
        dbg("SaveUpgradeData: " + base.productInfo.ToJSON(1));
        // base.Save runs once per suffix, "0" then "1". Afterwards both fields are as before.
        string iconName = this.iconName;
        string descriptionKey = this.descriptionKey;
        this.iconName = iconName + "0";
        this.descriptionKey = descriptionKey + "0";
        base.Save();
        this.iconName = iconName + "1";
        this.descriptionKey = descriptionKey + "1";
        base.Save();
        this.iconName = iconName;
        this.descriptionKey = descriptionKey;
    }
}
