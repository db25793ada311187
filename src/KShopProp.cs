/*
 * Keeps one static list shared by every enabled prop. The first enable seeds it from
 * KShopLoadManager.props instead of adding itself, each later enable adds the prop, and each
 * disable removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
public class KShopProp : KShopUpgradeProduct
{
    private static List<KShopProp> _GlobalProps;
    protected override void OnEnable()
    {
        base.OnEnable();
        if (KShopProp._GlobalProps == null)
        {
            KShopProp._GlobalProps = new List<KShopProp>(KSingleton<KShopLoadManager>.Instance.props);
        }
        else
        {
            KShopProp._GlobalProps.Add(this);
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        if (KShopProp._GlobalProps != null)
        {
            KShopProp._GlobalProps.Remove(this);
        }
    }
}
