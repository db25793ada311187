/*
 * Checks the sprite and label widgets and the game's UI panels by building objects, stepping
 * frames and reading results. Sprite builds a 60 × 40 sprite on a one-sprite atlas, and the mesh
 * tests compare vertices and uvs, with Area summing quad areas for fills. Click fires a
 * UIEventListener directly, so panels must attach listeners during AddComponent or Open.
 */
using System;
using UnityEngine;
using Xunit;

public class UiTests
{
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Calls OnClick on the object's UIEventListener; the test fails if the widget has not attached
	/// one.
	/// </summary>
	static void Click(GameObject go) { go.GetComponent<UIEventListener>().OnClick(); }

	static void Near(Vector2 v, float x, float y) { Assert.True(v == new Vector2(x, y), v.ToString()); }

	// 60x40, showing a 20x10 sprite at (10, 20) from the top-left of a 100x100 atlas: uv 0.1..0.3, 0.7..0.8.
	static UISprite Sprite(UISprite.Type type, int border)
	{
		UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
		atlas.texture = new Texture { width = 100, height = 100 };
		atlas.spriteList.Add(new UISpriteData { name = "s", x = 10, y = 20, width = 20, height = 10,
			borderLeft = border, borderRight = border, borderTop = border, borderBottom = border });
		UISprite sp = new GameObject("sprite").AddComponent<UISprite>();
		sp.atlas = atlas;
		sp.spriteName = "s";
		sp.type = type;
		sp.width = 60; sp.height = 40;
		EngineLoop.RunFrames(1);
		return sp;
	}

	/// <summary>
	/// Each quad's area is half the cross product of its diagonals, v0→v2 and v1→v3, which also
	/// gives the area of a quad with two coincident corners.
	/// </summary>
	static float Area(UISprite sp)
	{
		float a = 0f;
		for (int i = 0; i < sp.verts.size; i += 4)
		{
			Vector3 d = sp.verts[i + 2] - sp.verts[i], e = sp.verts[i + 3] - sp.verts[i + 1];
			a += Math.Abs(d.x * e.y - d.y * e.x) / 2;
		}
		return a;
	}

	static void Music()
	{
		KBGMPlayManager b = new GameObject("bgm").AddComponent<KBGMPlayManager>();
		b.gameObject.AddComponent<AudioSource>();
		b.bGMs = new AudioClip[9];
		b.voiceArray = new KBGMPlayManager.Voice[0];
	}

	[Fact]
	public void SimpleIsOneQuad_TiledRepeats_FlipMirrorsUvs()
	{
		EngineLoop.Reset();
		UISprite sp = Sprite(UISprite.Type.Simple, 0);
		Assert.Equal(4, sp.verts.size);
		// Centred on the origin, corner 2 of the 60 × 40 quad is (30, 20); uvs follow the atlas
		// rect, 10/100 to 30/100 across and 1 − 30/100 to 1 − 20/100 up.
		Near(sp.verts[2], 30f, 20f);
		Near(sp.uvs[0], 0.1f, 0.7f);
		Near(sp.uvs[2], 0.3f, 0.8f);
		sp.type = UISprite.Type.Tiled;
		sp.width = 50; sp.height = 30;
		EngineLoop.RunFrames(1);
		// Tiles of 20 × 10 over 50 × 30: 3 columns, the last only 10 wide, times 3 rows = 9 quads;
		// quad 2 ends at (25, −5) with its u cut halfway, at 0.2.
		Assert.Equal(9 * 4, sp.verts.size);
		Near(sp.verts[10], 25f, -5f);
		Near(sp.uvs[10], 0.2f, 0.8f);
		sp.flip = UISprite.Flip.Both;
		EngineLoop.RunFrames(1);
		Near(sp.uvs[0], 0.3f, 0.8f);
		Near(sp.uvs[2], 0.1f, 0.7f);
		sp.MakePixelPerfect();
		EngineLoop.RunFrames(1);
		Near(sp.verts[2], 10f, 5f);
	}

	[Fact]
	public void SlicedIsNineQuads_EightWithoutCentre_Advanced()
	{
		EngineLoop.Reset();
		UISprite sp = Sprite(UISprite.Type.Sliced, 3);
		Assert.Equal(36, sp.verts.size);
		// With border 3 the first quad is the bottom-left corner, from (−30, −20) to (−27, −17),
		// and its uvs end 3/100 in, at 0.13, 0.73.
		Near(sp.verts[2], -27f, -17f);
		Near(sp.uvs[2], 0.13f, 0.73f);
		sp.fillCenter = false;
		EngineLoop.RunFrames(1);
		Assert.Equal(32, sp.verts.size);
		// 4 corners, top, bottom, right and a tiled left edge (9 tiles of 4 over 34); no centre.
		sp.type = UISprite.Type.Advanced;
		sp.centerType = UISprite.AdvancedType.Invisible;
		sp.leftType = UISprite.AdvancedType.Tiled;
		EngineLoop.RunFrames(1);
		Assert.Equal(16 * 4, sp.verts.size);
	}

	[Fact]
	public void FilledCoversItsFillAmount()
	{
		EngineLoop.Reset();
		UISprite sp = Sprite(UISprite.Type.Filled, 0);
		sp.fillDirection = UISprite.FillDirection.Horizontal;
		sp.fillAmount = 0.5f;
		EngineLoop.RunFrames(1);
		// Half a horizontal fill ends at x −30 + 0.5 · 60 = 0, with u at 0.1 + 0.5 · 0.2 = 0.2;
		// inverted, the filled half starts at x 0 instead.
		Near(sp.verts[2], 0f, 20f);
		Near(sp.uvs[2], 0.2f, 0.8f);
		sp.invert = true;
		EngineLoop.RunFrames(1);
		Near(sp.verts[0], 0f, -20f);
		sp.fillDirection = UISprite.FillDirection.Radial360;
		sp.fillAmount = 0.125f;
		EngineLoop.RunFrames(1);
		// Area checks: 0.125 of the 60 × 40 = 2400 rectangle is 300, and an amount of 7 covers all
		// of it as a full fill.
		Assert.Equal(300f, Area(sp), 2);
		sp.fillDirection = UISprite.FillDirection.Radial180;
		sp.fillAmount = 7f;
		EngineLoop.RunFrames(1);
		Assert.Equal(2400f, Area(sp), 2);
	}

	[Fact]
	public void Localize_OrthoCamera_ViewportFollowScreen()
	{
		EngineLoop.Reset();
		Localization.dictionary["hi"] = "Bonjour";
		GameObject go = new GameObject("label");
		UILabel label = go.AddComponent<UILabel>();
		go.AddComponent<UILocalize>().key = "hi";
		EngineLoop.RunFrames(1);
		Assert.Equal("Bonjour", label.text);
		Camera src = new GameObject("ui").AddComponent<UIOrthoCamera>().GetComponent<Camera>();
		EngineLoop.RunFrames(1);
		Assert.Equal(Screen.height / 2f, src.orthographicSize);
		UIViewport vp = new GameObject("vp").AddComponent<UIViewport>();
		vp.sourceCamera = src;
		vp.fullSize = 2f;
		float w = Screen.width / 4f, h = Screen.height / 4f;
		(vp.topLeft = new GameObject("tl").transform).position = new Vector3(-w, h, 10f);
		(vp.bottomRight = new GameObject("br").transform).position = new Vector3(w, -h, 10f);
		EngineLoop.RunFrames(1);
		Camera cam = vp.GetComponent<Camera>();
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), cam.rect);
		Assert.Equal(1f, cam.orthographicSize, 4);
	}

	[Fact]
	public void GuideClickGivesTriggerAndCloses()
	{
		EngineLoop.Reset();
		GameObject trigger = new GameObject("trigger"), go = new GameObject("guide");
		// The guide starts inactive; Open shows it and records the trigger, which the full-screen
		// click hands to ClickAction before closing.
		go.SetActive(false);
		GameObject full = Child(go, "fullScreen");
		KUIGuideWidget w = go.AddComponent<KUIGuideWidget>();
		GameObject got = null;
		w.ClickAction += g => got = g;
		w.Open(trigger);
		Click(full);
		Assert.Same(trigger, got);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void RankingFillsCellsAndCloses()
	{
		EngineLoop.Reset();
		Music();
		GameObject panel = new GameObject("EggRankPnl");
		panel.AddComponent<UIPanel>();
		string[] cells = { "NewRanking", "NewName", "NewScore", "OldRanking", "OldName", "OldScore" };
		foreach (string n in cells) Child(panel, n).AddComponent<UILabel>();
		foreach (string n in new[] { "NewIcon", "OldIcon" }) Child(panel, n).AddComponent<UISprite>();
		KGameCenter.instance = new KGameCenter();
		kPlayerBase me = KGameCenter.instance.player = new kPlayerBase { name = "me", score = 90 };
		// Ranks come from list positions: me at index 1 shows as 2 and the rival after it as 3, in
		// the New and Old cells.
		KGameCenter.instance.ranking.AddRange(new[] { new kPlayerBase(), me, new kPlayerBase { name = "rival", score = 80 } });
		GameObject go = new GameObject("rank");
		GameObject close = Child(go, "Button_close");
		go.AddComponent<KUpdateRankingWidget>();
		Assert.Equal("2 me 90 3 rival 80", string.Join(" ", Array.ConvertAll(cells, n => panel.transform.FindChild(n).GetComponent<UILabel>().text)));
		Click(close);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void GiftBag_YybMessage_Unpaid_PaidRunsCallback()
	{
		EngineLoop.Reset();
		KGameCenter.instance = new KGameCenter();
		GameObject sys = new GameObject("system");
		sys.AddComponent<KSystem>().mW = sys.AddComponent<KNGUIController>();
		GameObject shop = new GameObject("shop"), msg = new GameObject("msg");
		shop.AddComponent<KUIWidgetForTest>();
		Resources.Register("UI/kShopWidget", shop);
		msg.AddComponent<KMessageWidget>();
		foreach (string n in new[] { "Title", "Content", "Button1" }) Child(msg, n).AddComponent<UILabel>();
		Resources.Register("UI/kMessageWidget", msg);
		KyBuyManager.lastProduct = null;
		GameObject go = new GameObject("gift");
		GameObject buy = Child(go, "Button_buy");
		Child(go, "close");
		Child(Child(go, "Tip"), "tip");
		KgiftBagWidget w = go.AddComponent<KgiftBagWidget>();
		w.transform1 = go.transform;
		w.Open((int)ProductNumber.Chaozhi);
		// On this channel the buy click makes no purchase and the message prefab's Button1 label
		// is found with the expected text; the channel is reset in finally since
		// KydsdkMgr.Instance() is shared.
		KydsdkMgr.Instance().channel = eChannelType.YYB;
		try { Click(buy); }
		finally { KydsdkMgr.Instance().channel = eChannelType.None; }
		Assert.Null(KyBuyManager.lastProduct);
		Assert.Equal("确定", KSystem.Instance.mW._W.transform.FindChild("Button1").GetComponent<UILabel>().text);
		// On the default channel the click starts a purchase with the product name; unpaid,
		// nothing is sent to KGameCenter.
		Click(buy);
		Assert.Equal("libao7531", KyBuyManager.lastProduct);
		Assert.Empty(KGameCenter.instance.sent);
		// Paid: one message is sent, the effect stat set, the gift panel closed and the registered
		// shop widget type found.
		KyBuyManager.paid = true;
		try { Click(buy); }
		finally { KyBuyManager.paid = false; }
		Assert.Single(KGameCenter.instance.sent);
		Assert.Equal((int)kFunctionEffect.Chaozhi, KGlobal.UIEffectStat);
		Assert.False(go.activeSelf);
		Assert.IsType<KUIWidgetForTest>(KSystem.Instance.mW._W);
	}

	[Fact]
	public void Egg_Unpaid_PaidOpensAndSendsGold()
	{
		EngineLoop.Reset();
		Music();
		KGameCenter.instance = new KGameCenter();
		// BuyEggState goes from "0" to "3" only once the purchase is paid; the unpaid click leaves
		// the open effect hidden.
		KGlobal.BuyEggState = "0";
		GameObject go = new GameObject("egg");
		GameObject b = Child(go, "Base"), egg = Child(b, "BaoXiang"), open = Child(b, "fx_baoxiang_kai");
		Child(egg, "fx_baoxiangidle");
		GameObject mask = Child(go, "HsyMask");
		go.AddComponent<KopenEggWidget>().Open(0);
		Click(egg);
		Assert.False(open.activeSelf);
		LocalAliPayManager.paid = true;
		try { Click(egg); }
		finally { LocalAliPayManager.paid = false; }
		Assert.Equal("3", KGlobal.BuyEggState);
		Assert.True(open.activeSelf);
		Assert.Equal(1, KGameCenter.instance.sent[0].roles[0].updateValType);
		Click(b);
		Assert.False(go.activeSelf);
		Assert.False(mask.activeSelf);
	}

	[Fact]
	public void LoadingShowsCloseAndMarqueeWhenDone()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("loading");
		KLoadingWidget lw = go.AddComponent<KLoadingWidget>();
		lw._closeBtn = Child(go, "close");
		lw._closeBtn.SetActive(false);
		lw._marquee = Child(go, "marquee").AddComponent<UILabel>();
		go.AddComponent<kLoadingController>();
		EngineLoop.RunFrames(1);
		Assert.False(lw._closeBtn.activeSelf);
		// Percent 100 is treated as done: the close button appears and the marquee is filled with
		// the expected text.
		lw.Percent = 100f;
		EngineLoop.RunFrames(1);
		Assert.True(lw._closeBtn.activeSelf);
		Assert.Contains("争霸赛", lw._marquee.text);
	}
}
