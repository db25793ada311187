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

	static void Click(GameObject go) { go.GetComponent<UIEventListener>().OnClick(); }

	static void Near(Vector2 v, float x, float y) { Assert.True(v == new Vector2(x, y), v + " != " + x + "," + y); }

	// A 20x10 sprite at (10, 20) from the top-left of a 100x100 atlas: uvs 0.1..0.3 by 0.7..0.8.
	static UISprite Sprite(UISprite.Type type, int w, int h, int border)
	{
		UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
		atlas.texture = new Texture { width = 100, height = 100 };
		atlas.spriteList.Add(new UISpriteData { name = "s", x = 10, y = 20, width = 20, height = 10,
			borderLeft = border, borderRight = border, borderTop = border, borderBottom = border });
		UISprite sp = new GameObject("sprite").AddComponent<UISprite>();
		sp.atlas = atlas;
		sp.spriteName = "s";
		sp.type = type;
		sp.width = w; sp.height = h;
		EngineLoop.RunFrames(1);
		return sp;
	}

	static float Area(UISprite sp)
	{
		float a = 0f;
		for (int q = 0; q < sp.verts.size; q += 4)
		{
			float t = 0f;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 p = sp.verts[q + i], n = sp.verts[q + (i + 1) % 4];
				t += p.x * n.y - n.x * p.y;
			}
			a += Math.Abs(t) / 2;
		}
		return a;
	}

	static void Music()
	{
		GameObject m = new GameObject("bgm");
		m.AddComponent<AudioSource>();
		KBGMPlayManager b = m.AddComponent<KBGMPlayManager>();
		b.bGMs = new AudioClip[9];
		for (int i = 0; i < 9; ++i) b.bGMs[i] = new AudioClip("bgm" + i);
		b.voiceArray = new KBGMPlayManager.Voice[0];
	}

	[Fact]
	public void SimpleSpriteIsOneQuad_FlipMirrorsUvs()
	{
		EngineLoop.Reset();
		UISprite sp = Sprite(UISprite.Type.Simple, 60, 40, 0);
		Assert.Equal(4, sp.verts.size);
		Near(sp.verts[2], 30f, 20f);
		Near(sp.uvs[0], 0.1f, 0.7f);
		Near(sp.uvs[2], 0.3f, 0.8f);

		sp.flip = UISprite.Flip.Both;
		EngineLoop.RunFrames(1);
		Near(sp.uvs[0], 0.3f, 0.8f);
		Near(sp.uvs[2], 0.1f, 0.7f);

		sp.MakePixelPerfect();
		EngineLoop.RunFrames(1);
		Near(sp.verts[2], 10f, 5f);
	}

	[Fact]
	public void SlicedSpriteIsNineQuads_EightWithoutCentre()
	{
		EngineLoop.Reset();
		UISprite sp = Sprite(UISprite.Type.Sliced, 60, 40, 3);
		Assert.Equal(36, sp.verts.size);
		Near(sp.verts[2], -27f, -17f);
		Near(sp.uvs[2], 0.13f, 0.73f);

		sp.fillCenter = false;
		EngineLoop.RunFrames(1);
		Assert.Equal(32, sp.verts.size);

		// Left edge 34 high in tiles of 4: 9 tiles; no centre; 4 corners, top, bottom, right.
		sp.type = UISprite.Type.Advanced;
		sp.centerType = UISprite.AdvancedType.Invisible;
		sp.leftType = UISprite.AdvancedType.Tiled;
		EngineLoop.RunFrames(1);
		Assert.Equal(16 * 4, sp.verts.size);
	}

	[Fact]
	public void TiledSpriteRepeatsOverTheWidget()
	{
		EngineLoop.Reset();
		UISprite sp = Sprite(UISprite.Type.Tiled, 50, 30, 0);
		Assert.Equal(9 * 4, sp.verts.size);
		Near(sp.verts[10], 25f, -5f);
		Near(sp.uvs[10], 0.2f, 0.8f);
	}

	[Fact]
	public void FilledSpriteCoversItsFillAmount()
	{
		EngineLoop.Reset();
		UISprite sp = Sprite(UISprite.Type.Filled, 60, 40, 0);
		sp.fillDirection = UISprite.FillDirection.Horizontal;
		sp.fillAmount = 0.5f;
		EngineLoop.RunFrames(1);
		Assert.Equal(4, sp.verts.size);
		Near(sp.verts[2], 0f, 20f);
		Near(sp.uvs[2], 0.2f, 0.8f);

		sp.invert = true;
		EngineLoop.RunFrames(1);
		Near(sp.verts[0], 0f, -20f);

		sp.fillDirection = UISprite.FillDirection.Radial360;
		sp.fillAmount = 0.25f;
		EngineLoop.RunFrames(1);
		Assert.Equal(600f, Area(sp), 2);
		sp.fillAmount = 0.125f;
		EngineLoop.RunFrames(1);
		Assert.Equal(300f, Area(sp), 2);
		sp.fillDirection = UISprite.FillDirection.Radial180;
		sp.fillAmount = 7f;
		EngineLoop.RunFrames(1);
		Assert.Equal(2400f, Area(sp), 2);
	}

	[Fact]
	public void LocalizeShowsTheTextForItsKey()
	{
		EngineLoop.Reset();
		Localization.dictionary.Clear();
		Localization.dictionary["hi"] = "Bonjour";
		GameObject go = new GameObject("label");
		UILabel label = go.AddComponent<UILabel>();
		go.AddComponent<UILocalize>().key = "hi";
		EngineLoop.RunFrames(1);
		Assert.Equal("Bonjour", label.text);

		Localization.dictionary["hi"] = "Hallo";
		go.SetActive(false);
		go.SetActive(true);
		Assert.Equal("Hallo", label.text);
	}

	[Fact]
	public void OrthoCameraKeepsHalfTheScreen_ViewportFollowsItsCorners()
	{
		EngineLoop.Reset();
		Camera src = new GameObject("ui").AddComponent<UIOrthoCamera>().GetComponent<Camera>();
		EngineLoop.RunFrames(1);
		Assert.Equal(Screen.height / 2f, src.orthographicSize);
		Assert.True(src.orthographic);

		UIViewport vp = new GameObject("vp").AddComponent<UIViewport>();
		vp.sourceCamera = src;
		vp.fullSize = 2f;
		vp.topLeft = new GameObject("tl").transform;
		vp.topLeft.position = new Vector3(-Screen.width / 4f, Screen.height / 4f, 10f);
		vp.bottomRight = new GameObject("br").transform;
		vp.bottomRight.position = new Vector3(Screen.width / 4f, -Screen.height / 4f, 10f);
		EngineLoop.RunFrames(1);
		Camera cam = vp.GetComponent<Camera>();
		Near(new Vector2(cam.rect.x, cam.rect.y), 0.25f, 0.25f);
		Near(new Vector2(cam.rect.width, cam.rect.height), 0.5f, 0.5f);
		Assert.Equal(1f, cam.orthographicSize, 4);
	}

	[Fact]
	public void GuideWidgetClickGivesTheTriggerAndCloses()
	{
		EngineLoop.Reset();
		GameObject trigger = new GameObject("trigger"), go = new GameObject("guide");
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
	public void RankingWidgetFillsItsCellsAndClosesOnClick()
	{
		EngineLoop.Reset();
		Music();
		GameObject panel = new GameObject("EggRankPnl");
		panel.AddComponent<UIPanel>();
		foreach (string n in new[] { "NewScore", "OldScore", "NewName", "OldName", "NewRanking", "OldRanking" })
			Child(panel, n).AddComponent<UILabel>();
		foreach (string n in new[] { "NewIcon", "OldIcon" }) Child(panel, n).AddComponent<UISprite>();
		KGameCenter.instance = new KGameCenter();
		kPlayerBase me = new kPlayerBase { name = "me", score = 90 };
		KGameCenter.instance.player = me;
		KGameCenter.instance.ranking.AddRange(new[] { new kPlayerBase(), me, new kPlayerBase { name = "rival", score = 80 } });

		GameObject go = new GameObject("rank");
		GameObject close = Child(go, "Button_close");
		go.AddComponent<KUpdateRankingWidget>();
		Assert.Equal("2 me 90 3 rival 80", string.Join(" ", Array.ConvertAll(new[] { "NewRanking", "NewName", "NewScore", "OldRanking", "OldName", "OldScore" },
			n => panel.transform.FindChild(n).GetComponent<UILabel>().text)));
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

		KydsdkMgr.Instance().channel = eChannelType.YYB;
		try { Click(buy); }
		finally { KydsdkMgr.Instance().channel = eChannelType.None; }
		Assert.Null(KyBuyManager.lastProduct);
		Transform ok = KSystem.Instance.mW._W.transform.FindChild("Button1");
		Assert.Equal("确定", ok.GetComponent<UILabel>().text);
		Click(ok.gameObject);
		Assert.False(ok.parent.gameObject.activeSelf);

		Click(buy);
		Assert.Equal("libao7531", KyBuyManager.lastProduct);
		Assert.Empty(KGameCenter.instance.sent);

		KyBuyManager.paid = true;
		try { Click(buy); }
		finally { KyBuyManager.paid = false; }
		Assert.Single(KGameCenter.instance.sent);
		Assert.Equal((int)kFunctionEffect.Chaozhi, KGlobal.UIEffectStat);
		Assert.Equal(0, go.transform.FindChild("Tip").childCount);
		Assert.False(go.activeSelf);
		Assert.IsType<KUIWidgetForTest>(KSystem.Instance.mW._W);
	}

	[Fact]
	public void Egg_Unpaid_PaidOpensAndSendsGold_BaseCloses()
	{
		EngineLoop.Reset();
		Music();
		KGameCenter.instance = new KGameCenter();
		KGlobal.BuyEggState = "0";
		GameObject go = new GameObject("egg");
		GameObject b = Child(go, "Base"), egg = Child(b, "BaoXiang"), open = Child(b, "fx_baoxiang_kai");
		Child(egg, "fx_baoxiangidle");
		GameObject mask = Child(go, "HsyMask");
		go.AddComponent<KopenEggWidget>().Open(0);

		Click(egg);
		Assert.False(open.activeSelf);
		Assert.Equal("0", KGlobal.BuyEggState);

		LocalAliPayManager.paid = true;
		try { Click(egg); }
		finally { LocalAliPayManager.paid = false; }
		Assert.Equal("3", KGlobal.BuyEggState);
		Assert.Equal(4, LocalStoreManager.GetState());
		Assert.True(open.activeSelf);
		Assert.False(egg.activeSelf);
		Assert.Equal(1, KGameCenter.instance.sent[0].roles[0].updateValType);

		Click(b);
		Assert.False(go.activeSelf);
		Assert.False(mask.activeSelf);
	}

	[Fact]
	public void LoadingShowsCloseAndMarqueeWhenComplete()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("loading");
		KLoadingWidget lw = go.AddComponent<KLoadingWidget>();
		lw._closeBtn = Child(go, "close");
		lw._closeBtn.SetActive(false);
		lw._marquee = Child(go, "marquee").AddComponent<UILabel>();
		go.AddComponent<kLoadingController>();

		lw.Percent = 50f;
		EngineLoop.RunFrames(1);
		Assert.False(lw._closeBtn.activeSelf);

		lw.Percent = 100f;
		EngineLoop.RunFrames(1);
		Assert.True(lw._closeBtn.activeSelf);
		Assert.Contains("趴塔防争霸赛", lw._marquee.text);
	}
}
