using UnityEngine;
using SimpleJSON;

// 商店类，复活的类
public class KShopRevive : KShopProp
{
}
