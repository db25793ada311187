/*
 * A gift-pack purchase popup selected by product number. Open(int) stores the product and wires
 * the buy and close buttons. On one channel, when IsMB is false, buying only shows a notice.
 * Otherwise the pay UI flag is cleared, and the purchase either counts as done when the local
 * store state is non-zero or goes through the buy manager. On success a player update packet is
 * sent; its completion sets a UI effect state, closes the widget and calls the start screen's shop
 * handler for that product.
 */
using UnityEngine;


public class KgiftBagWidget : KNGUIWidget
{
    /// <summary>
    /// Parent of the "Tip" object whose first child is destroyed on close and after some purchases.
    /// </summary>
    public Transform transform1;
    private UILabel _giftInfoLabel;
    private GameObject _getGiftButton;
    private GameObject _miaosha;
    private GameObject _chaozhi;
    private GameObject _changwan;
    private GameObject _xinshou;
    private GameObject _closeButton;
    /// <summary>
    /// Set by Open(int) and compared against ProductNumber values in BuyCallback.
    /// </summary>
    private int _productNum;

    public override void Open()
    {
    }

    public void Open(int index)
    {
        _productNum = index;
        AddCheckClickEvent("Button_buy", buyGift);
        AddCheckClickEvent("close", ClickClose);
    }
    void buyGift(GameObject button)
    {
        // This branch shows a one-button message dialog and returns without starting any purchase.
        if (KydsdkMgr.Instance().isChannelType(eChannelType.YYB) && !KydsdkMgr.Instance().IsMB())
        {
            KMessageWidget.WidgetParam param = new KMessageWidget.WidgetParam();
            param.mTitle = "当前客户端版本太低，请下载最新ios专用版安装";
            param.mContent = "~如您直接升级到最新安装包(安卓版)那么之前的游戏进度将会丢失，建议游戏流畅且存储容量充足的朋友进行升级~您可以：\n1.卸载现在的游戏，至应用宝下载iOS专用版本的游戏。\n2.希望继续使用此方式安装游戏进入最新版本，至应用宝下载最新安卓版本，此决定意味着您可能会丢失之前的游戏进度。";
            param.mBtnName1 = "确定";
            KMessageWidget pw = KSystem.Instance.mW.OpenWidget(eWidgetType.kMessageWidget, KSystem.Instance.mW.transform) as KMessageWidget;
            pw.SetMessage(param);
            return;
        }

        // Cleared on every purchase path past the channel check, whichever way the result then
        // arrives.
        UFacade.EnablePayUI = false;

        // A non-zero local store state goes straight to a successful callback without contacting
        // the buy manager.
        if (LocalStoreManager.GetState() != 0)
        {
            Debug.Log("BuyCallback " + true);
            BuyCallback(true);
        }
        else
        {
            // Takes the configured item id of item 7531, maps it to a pack id and buys it;
            // BuyCallback receives the result.
            KyBuyManager.BuyProduct(KyBuyManager.GetLibaoItemId(kItems.takeItem(7531).excel.sItemId), BuyCallback);
        }
    }


    private void BuyCallback(bool result)
    {
        // A failed purchase does nothing here, so the popup stays open.
        if (result)
        {
            // Each branch attaches a new kPlayerBase, registers a completion delegate and then
            // sends with MakeUpdatePlayerPacketNoLast.
            KGiftBagUpdatePlayer kBag = new KGiftBagUpdatePlayer();
            kPlayerBase player = new kPlayerBase();
            
            if (_productNum == (int)ProductNumber.Miaosha)
            {
                kBag.info.player = player;
             
                // The completion removes at most one Tip child, the first, before closing.
                kBag.AddCallBack(delegate
                {
                    if (transform1.FindChild("Tip").childCount > 0)
                        DestroyImmediate(transform1.FindChild("Tip").GetChild(0).gameObject);

                    KGlobal.UIEffectStat = (int)kFunctionEffect.Miaosha;
                    CloseWidget();
                    KMessageWidget.StartGameWidget.ShopButtonCallBack(_miaosha);
                });
                kBag.MakeUpdatePlayerPacketNoLast();
            }
            else if(_productNum == (int)ProductNumber.Chaozhi)
            {
                kBag.info.player = player;

                kBag.AddCallBack(delegate
                {
                    if (transform1.FindChild("Tip").childCount > 0)
                        DestroyImmediate(transform1.FindChild("Tip").GetChild(0).gameObject);

                    KGlobal.UIEffectStat = (int)kFunctionEffect.Chaozhi;
                    CloseWidget();
                    KMessageWidget.StartGameWidget.ShopButtonCallBack(_chaozhi);
                });
                kBag.MakeUpdatePlayerPacketNoLast();
            }
            else if (_productNum == (int)ProductNumber.Changwan)
            {
                kBag.info.player = player;

                kBag.AddCallBack(delegate
                {
                    KGlobal.UIEffectStat = (int)kFunctionEffect.Changwan;
                    CloseWidget();
                    KMessageWidget.StartGameWidget.ShopButtonCallBack(_changwan);
                });
                kBag.MakeUpdatePlayerPacketNoLast();
            }
            else if (_productNum == (int)ProductNumber.Xinshou)
            {
                kBag.info.player = player;

                kBag.AddCallBack(delegate
                {
                    KGlobal.UIEffectStat = (int)kFunctionEffect.Xinshou;
                    CloseWidget();
                    KMessageWidget.StartGameWidget.ShopButtonCallBack(_xinshou);
                });
                kBag.MakeUpdatePlayerPacketNoLast();
            }
        }
    }

    private void ClickClose(GameObject button)
    {
        // DestroyImmediate removes the tip at once rather than at the end of the frame, so it is
        // gone before the widget closes.
        if (transform1.FindChild("Tip").childCount > 0)
            DestroyImmediate(transform1.FindChild("Tip").GetChild(0).gameObject);
        CloseWidget();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }
}
