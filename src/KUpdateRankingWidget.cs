/*
 * Shows a before-and-after ranking panel: the player's entry and the entry directly below it in
 * the game centre ranking, with scores, names, icons and one-based ranks. OnEnable must first
 * locate the panel by scene name, since InitCell reads it. Open then plays a background track,
 * finds the labels and sprites and the player's position, wires the close button and fills the
 * labels.
 */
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
        KBGMPlayManager.Instance.PlayBGMusic(8);
        InitCell();
        AddCheckClickEvent("Button_close", ClickClose);   
        SetUI();
    }

    // Finds the cells of the ranking panel and where the player now stands.
    public void InitCell()
    {
        Transform t = panel.transform;
        _newScoreNumLabel = t.FindChild("NewScore").GetComponent<UILabel>();
        _oldScoreNumLabel = t.FindChild("OldScore").GetComponent<UILabel>();
        _newPlayerNameLabel = t.FindChild("NewName").GetComponent<UILabel>();
        _oldPlayerNameLabel = t.FindChild("OldName").GetComponent<UILabel>();
        _newPlayerIcon = t.FindChild("NewIcon").GetComponent<UISprite>();
        _oldPlayerIcon = t.FindChild("OldIcon").GetComponent<UISprite>();
        _newRankingLabel = t.FindChild("NewRanking").GetComponent<UILabel>();
        _oldRankingLabel = t.FindChild("OldRanking").GetComponent<UILabel>();
        // IndexOf gives the zero-based position of the player, or -1 when the player is not in the
        // list.
        _index = KGameCenter.instance.ranking.IndexOf(KGameCenter.instance.player);
    }

    // Shows the player and the one just overtaken, now ranked below.
    public void SetUI()
    {
        kPlayerBase now = KGameCenter.instance.ranking[_index];
        // Needs a following entry, so the player must not be last in the ranking.
        kPlayerBase old = KGameCenter.instance.ranking[_index + 1];
        _newScoreNumLabel.text = now.score.ToString();
        _oldScoreNumLabel.text = old.score.ToString();
        _newPlayerNameLabel.text = now.name;
        _oldPlayerNameLabel.text = old.name;
        _newPlayerIcon.spriteName = now.icon;
        _oldPlayerIcon.spriteName = old.icon;
        // Ranks are one-based: at index 0 the player shows 1 and the entry below shows 2.
        _newRankingLabel.text = (_index + 1).ToString();
        _oldRankingLabel.text = (_index + 2).ToString();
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
        // Reassigned on every enable by searching the scene for the named object, before the base
        // enable logic runs.
        panel = GameObject.Find("EggRankPnl").GetComponent<UIPanel>();
        base.OnEnable();
    }
}
