/*
 * Each frame it checks the loading widget. Once Percent is no longer below CurPercent, it resets
 * several KSpData values and TrackBreaker, shows the close button, sets the marquee text and
 * disables itself.
 */
using UnityEngine;

public class kLoadingController : KNGUIController
{
    private KLoadingWidget _lw;

    // Use this for initialization
    private void Start()
    {
        _lw = (KLoadingWidget)_W;
    }

    // Update is called once per frame
    private void Update()
    {
        // Re-read from _W every frame rather than relying on the value cached in Start.
        _lw = (KLoadingWidget)_W;

        if (_lw.Percent < _lw.CurPercent) return;
        //--SPdata--//
        KSpData.PlayerLeaveGameTimes = 0;
        // Adds a small fixed increment each time loading completes.
        KSpData.SetPlayerData += 0.000001f;
        // A count of 9 or more resets it and clears both critical flags.
        if (KSpData.PlayerCrimsonTimes > 8)
        {
            KSpData.PlayerCrimsonTimes = 0;
            KSpData.PlayerNumberOfCriticalOne = false;
            KSpData.PlayerNumberOfCriticalTwo = false;
        }

        //--SPdata--//
        KGlobal.TrackBreaker = 0;
        _lw._closeBtn.SetActive(true);
        _lw.MarqueeScrollSet(
     "          游戏塔防热血趴！大作战3D已上线，趴塔防胜强者，更有丰富探索等你来承包，快来趴之家群100000000参加首届趴塔防争霸赛，赢取万元京东卡，200G免流量手机卡！");
        // Disabling stops Update, so this block runs once until the component is enabled again.
        enabled = false;
    }
}
