using UnityEngine;

// ReSharper disable once CheckNamespace
public class KUpdateRankingWidget : KNGUIWidget
{
    private UILabel _newScoreNumLabel;
    private UILabel _oldScoreNumLabel;
    private UILabel _newPlayerNameLabel;
    private UILabel _oldPlayerNameLabel;
    private UISprite _newPlayerIcon;
    private UISprite _oldPlayerIcon;
    private UILabel _newRankingLabel;
    private UILabel _oldRankingLabel;
    private KBottomWidget _bw;
    private int _index;

    public override void Open()
    {
        KSoundManager.Instance.play(8);
        InitCell();
        AddCheckClickEvent("Button_close", ClickClose);   
        SetUI();
    }

    public void ClickClose(GameObject button)
    {
        Close();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void OnEnable()
    {
        pointer = GameObject.Find("EggRankPnl").GetComponent<UIPanel>();
        base.OnEnable();
    }
}
