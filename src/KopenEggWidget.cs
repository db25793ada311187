/*
 * A treasure-egg popup. Open(int) shows the closed egg only while the global egg state is "0" and
 * wires a click on it to the purchase. It also finds the opening and base effects and makes a
 * click on the base close the widget. A click on the egg starts a coin purchase. Success marks the
 * egg bought, stores local state 4, swaps effects, sends a gold update packet and starts the
 * two-second timer that Update uses to deactivate the base effect. Failure hides the opening
 * effect and shows the base effect again.
 */
using UnityEngine;
using System;
using KSNet;
using Random = System.Random;

public class KopenEggWidget : KNGUIWidget
{
    /// <summary>
    /// Set in Start to the latest started instance; null until one starts.
    /// </summary>
    public static KopenEggWidget Instance = null;
    private static float openEggTime;
    private GameObject _propFx;
    private GameObject _idleFx;
    private GameObject _baseFx;
    private GameObject _showFx;
    private GameObject baseFx;
    private GameObject showFx;
    private float time;
    private bool _isSetTime;
    private bool _isClose;

    void Start()
    {
        Instance = this;
    }

    void Update()
    {
        // Frame deltas accumulate while the flag is set; at 2 seconds or more the base effect is
        // hidden and timing stops.
        if (_isSetTime)
        {
            time += Time.deltaTime;
            if (time >= 2f)
            {
                _baseFx.SetActive(false);
                _isSetTime = false;
            }
        }
    }

    public void playOpenEggFx(GameObject button)
    {
        // Each run also registers this same handler on the opening effect.
        AddCheckClickEvent(_showFx, playOpenEggFx);
        // Purchases start only while the state is "0"; success sets it to "3", so later clicks do
        // nothing.
        if (KGlobal.BuyEggState == "0")
        {
            // The second argument concatenates to "-val04".
            LocalAliPayManager.BuyCoinsForAndroidAndPC("趴！大作战-高达套装", "-val0"+4, delegate (bool result)
            {
                if (result)
                {
                    KGlobal.BuyEggState = "3";
                    LocalStoreManager.SetState(4);
                    _showFx.SetActive(true);
                    _baseFx.SetActive(false);
                    _isSetTime = true;
                    _idleFx.SetActive(false);                    
                    // Builds a one-role update of type updateGold for the current player, with an
                    // empty kRoleGold and scene time 0, and sends it.
                    kUpdatePlayerPacket pk = new kUpdatePlayerPacket();
                    kRole role = new kRole();
                    role.srcUserID = KGameCenter.instance.player.userid;
                    role.updateValType = (int)eRoleUpdateValType.updateGold;
                    role.srcSceneSvrID = KGameCenter.instance.player.roleID.srcSceneSvrID;
                    role.srcSceneSvrTime = 0;
                    role.data = new kRoleGold();
                    pk.roles.Add(role);
                    KGameCenter.instance.sendPacket(pk);
                    KLog.Log("^^^^^^^^^^^^^^^开启高达宝物-1^^^^^^^^^^^^^^^^");
                }
                else
                {
                    _showFx.SetActive(false);
                    _baseFx.SetActive(true);
                }
            });
        }
    }

    public void Open(int index)
    {
        // Runs before the effect lookups, so it only wires the idle egg object.
        CheckState();
        KBGMPlayManager.Instance.PlayVoiceByString("Activity_view");
        _showFx = transform.FindChild("Base/fx_baoxiang_kai").gameObject;
        _baseFx = transform.Find("Base/BaoXiang/fx_baoxiangidle").gameObject;

        AddCheckClickEvent("Base", CloseOpenEggWidget);
    }

    public override void Open()
    {
        
    }

    // The closed egg waits for a click to buy it while the egg is not bought.
    public void CheckState()
    {
        _idleFx = transform.FindChild("Base/BaoXiang").gameObject;
        _idleFx.SetActive(KGlobal.BuyEggState == "0");
        if (KGlobal.BuyEggState == "0")
            AddCheckClickEvent(_idleFx, playOpenEggFx);
    }

    public void CloseOpenEggWidget(GameObject button)
    {
        CloseWidget();
    }

    public override void Close()
    {
        base.Close();
        // Besides the base close, the HsyMask child is hidden.
        transform.FindChild("HsyMask").gameObject.SetActive(false);
    }
}
