/*
 * Shop pack whose type can be switched to a monthly variant or reordered across all packs. Setting
 * monthRewarded turns a Coin or Stone pack into its Month type, reloads productInfo from a
 * KShopCenter.Json node chosen by money type, optionally shows the pending KShopCenter.Hotween
 * tip, and reports a metric. Setting gemFirst rewrites the types of every pack in
 * KShopLoadManager.packArray in one of two fixed orders.
 */
using SimpleJSON;
public class KShopPack : KShopProduct
{
    public PackType packType;
    
    public bool monthRewarded
    {
        set
        {
            switch (this.packType)
            {
            case PackType.Coin:
            {
                // The type changes before the money type is checked, so an unhandled money type
                // returns with the pack already CoinMonth and productInfo untouched. A later set
                // on a Month pack only logs a warning.
                this.packType = PackType.CoinMonth;
                JSONObject node;
                switch (this.productInfo.moneyType)
                {
                case MoneyType.Coin:
                    node = KShopCenter.Json["Prop-MonthCoin"].AsObject;
                    break;
                case MoneyType.Stone:
                    node = KShopCenter.Json["Prop-MonthCoinD"].AsObject;
                    break;
                case MoneyType.Rmb:
                    node = KShopCenter.Json["Prop-MonthCoinR"].AsObject;
                    break;
                default:
                    UnityEngine.Debug.LogWarning("KShopLoadManager.setMonthRewarded - not handled: " + this.productInfo.moneyType);
                    return;
                }
                this.productInfo = KShopCenter.LoadPackInfo(node, this.appleProductInfo);
                // The tip is shown only when true is assigned, while the reload and the metric
                // happen either way.
                if (value)
                {
                    KShowUtils.ShowTips(KShopCenter.Hotween);
                    KShopCenter.Hotween = null;
                }
                KMetrics.MongthCoin();
                return;
            }
            case PackType.Stone:
            {
                this.packType = PackType.StoneMonth;
                if (this.productInfo.moneyType == MoneyType.Stone)
                {
                    this.productInfo = KShopCenter.LoadPackInfo(KShopCenter.Json["Prop-MonthStoneD"].AsObject, this.appleProductInfo);
                    if (value)
                    {
                        KShowUtils.ShowTips(KShopCenter.Hotween);
                        KShopCenter.Hotween = null;
                    }
                    KMetrics.MongthStone();
                }
                else
                {
                    UnityEngine.Debug.LogWarning("KShopLoadManager.setMonthRewarded - not handled: " + this.productInfo.moneyType);
                }
                return;
            }
            default:
                UnityEngine.Debug.LogWarning("KShopLoadManager.setMonthRewarded - packType not handled: " + this.packType);
                return;
            }
        }
    }
    
    public static bool gemFirst
    {
        set
        {
            // Both orders hold four types, so packArray is indexed up to four entries. With value
            // true the packs become Life, Coin, Stone, Gift2, and otherwise Stone, Life, Coin,
            // Gift1.
            int count = KSingleton<KShopLoadManager>.Instance.packArray.Length;
            PackType[] array = new PackType[]
            {
                PackType.Stone,
                PackType.Life,
                PackType.Coin,
                PackType.Gift1
            };
            if (value)
            {
                array = new PackType[]
                {
                    PackType.Life,
                    PackType.Coin,
                    PackType.Stone,
                    PackType.Gift2
                };
            }
            for (int i = 0; i < count; i++)
            {
                KSingleton<KShopLoadManager>.Instance.packArray[i].packType = array[i];
            }
        }
    }
    public enum PackType
    {
        Coin,
        Stone,
        Life,
        CoinMonth,
        StoneMonth,
        Gift1,
        Gift2,
        Gift3,
        Gift4
    }
}
