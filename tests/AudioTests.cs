/*
 * Exercises the game's audio, tween and small utility code on the UnityEngine classes it runs on.
 * Each test starts from EngineLoop.Reset, builds GameObjects and components by hand and advances
 * time with EngineLoop.RunFrames, each frame adding 0.02 seconds to Time.time. It then checks what
 * the AudioSource objects recorded, what was written to the console, or where transforms, cameras
 * and widgets ended up. Static state, such as the completion callback, GUI.drawn and the animation
 * point event, is set or cleared by the test that uses it, because it outlives a single test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AudioTests
{
	/// <summary>
	/// Swaps Console.Out for a StringWriter while run executes, which catches Debug output because
	/// Debug writes to Console; since Debug swallows a line equal to the one printed just before
	/// it, a message already logged before the capture can be missing from it.
	/// </summary>
	static string Output(Action run)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		run();
		Console.SetOut(old);
		return w.ToString();
	}

	/// <summary>
	/// Fetches the channel-th AudioSource on the object named KAudio, in the order they were added;
	/// in these tests channel 0 carries named sounds, 1 delayed voices and 2 background music.
	/// </summary>
	static AudioSource KAudioSource(int channel)
	{
		return GameObject.Find("KAudio").GetComponents<AudioSource>()[channel];
	}

	[Fact]
	public void RequestMusicPlaysClipsInOrderAndLayerTrackPicksLayerByProgress()
	{
		EngineLoop.Reset();
		var go = new GameObject("music");
		var mixer = go.AddComponent<KMusicMixer>();
		go.AddComponent<KMusicTrack>().layerClips = new[] { new AudioClip("orc"), new AudioClip("warrior") };
		// Each call queues two clips and runs three frames, then requires both "Requested to play
		// track" lines, the first clip's before the second's.
		Func<string, string, string> plays = (a, b) => {
			var log = Output(() => { mixer.RequestMusic(new[] { new AudioClip(a + ".mp3"), new AudioClip(b + ".mp3") }); EngineLoop.RunFrames(3); });
			int ia = log.IndexOf("Requested to play track: " + a), ib = log.IndexOf("Requested to play track: " + b);
			Assert.True(ia >= 0 && ib > ia);
			return log;
		};
		Assert.Contains("Playing layer 0, orc", plays("Intro_Layer", "Outro"));
		// a request after the queue ran out plays all its clips
		plays("Cave_Layer", "Sky_Layer");
		// a clip plays through its length before the next one starts
		Assert.DoesNotContain("Next_Layer", Output(() => { mixer.RequestMusic(new[] { new AudioClip("Long_Layer.mp3") { length = 1 }, new AudioClip("Next_Layer.mp3") }); EngineLoop.RunFrames(40); }));
		// Long_Layer lasts 1 second; the 40 frames before ran 0.8 seconds, too few to reach
		// Next_Layer, and 20 more bring the total to 1.2 seconds, past its end.
		Assert.Contains("Requested to play track: Next_Layer", Output(() => EngineLoop.RunFrames(20)));
		Assert.Contains("Playing layer 1, warrior", Output(() => KMusicTrack.Instance.PlayLayerForProgress(0.35f)));
	}

	[Fact]
	public void PlayBGMusicStopsOldTrackAndPlaysIndexedOne()
	{
		EngineLoop.Reset();
		var bgm = new GameObject("bgm").AddComponent<KBGMPlayManager>();
		bgm.bGMs = new[] { new AudioClip("menu"), new AudioClip("run") };
		// Switching from index 0 to 1 must leave both clips, in order, in the music channel's play
		// record, with the later one still playing and looping.
		bgm.PlayBGMusic(0);
		bgm.PlayBGMusic(1);
		var music = KAudioSource(2);
		Assert.Equal(new[] { "menu", "run" }, music.played.ConvertAll(c => c.name));
		Assert.True(music.isPlaying && music.loop);
		bgm.StopBGMusic();
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void PlayVoiceByStringPlaysMatchingVoiceAndNothingForUnknown()
	{
		EngineLoop.Reset();
		var go = new GameObject("bgm");
		var source = go.AddComponent<AudioSource>();
		var bgm = go.AddComponent<KBGMPlayManager>();
		var hi = new[] { new AudioClip("hi1"), new AudioClip("hi2") };
		bgm.voiceArray = new[] { new KBGMPlayManager.Voice { voiceID = "hi", voiceClips = hi }, new KBGMPlayManager.Voice { voiceID = "bye", voiceClips = new[] { new AudioClip("bye") } } };
		bgm.PlayVoiceByString("hi");
		Assert.Single(source.played);
		Assert.Contains(source.played[0], hi);
		bgm.PlayVoiceByString("nobody");
		Assert.Single(source.played);
	}

	[Fact]
	public void GameSourcePlaysNamedSoundsAndDelayedVoiceAfterItsDelay()
	{
		EngineLoop.Reset();
		Resources.Register("Sounds/Tom_jump", new AudioClip("Tom_jump"));
		new GameObject("GameManager").AddComponent<KBGMPlayManager>();
		var source = KGameSource.Instance;
		// "nothing" is not registered, so this request must leave channel 0 empty, and the Single
		// check below counts only the looped Tom_jump.
		source.PlaySound("nothing");
		source.PlaySound("Tom_jump", true);
		var sound = KAudioSource(0);
		Assert.Single(sound.played);
		Assert.True(sound.loop && sound.isPlaying);
		source.StopLoopSound();
		Assert.False(sound.isPlaying);

		source.PlayVoice("Tom", "jump");
		float at = (float)typeof(KGameSource).GetField("nextVoiceTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source);
		var effect = KAudioSource(1);
		// Frames run while Time.time is at most one step before the due time, and the voice
		// channel must stay silent after each; with a due time of 0.5 the last checked frame is at
		// 0.5, and two more frames, to 0.54, must play exactly Tom_jump.
		while (Time.time <= at - 0.02f) {
			EngineLoop.RunFrames(1);
			Assert.Empty(effect.played);
		}
		EngineLoop.RunFrames(2);
		Assert.Equal("Tom_jump", Assert.Single(effect.played).name);
	}

	[Fact]
	public void AudioLayerWithoutAudioSourceRemovesItself()
	{
		EngineLoop.Reset();
		var go = new GameObject("layer");
		go.AddComponent<KAudioLayer>();
		// The layer's AudioSource is removed outright; two frames later the KAudioLayer must be
		// gone too, and GetComponent skips destroyed components, so it yields null.
		UnityEngine.Object.DestroyImmediate(go.GetComponent<AudioSource>());
		EngineLoop.RunFrames(2);
		Assert.Null(go.GetComponent<KAudioLayer>());
	}

	static KAnimationEffectConfig.AnimationParameters Anim(string name, bool pos, bool scale)
	{
		return new KAnimationEffectConfig.AnimationParameters { animationName = name, durationTime = 0.2f, timeScale = 1, usePos = pos, useScale = scale };
	}

	static KAnimationEffectConfig Config(List<string> done)
	{
		// OnAnimationCompleted is static, so each config points it at this test's list to collect
		// the names of finished effects.
		KAnimationEffect.OnAnimationCompleted = done.Add;
		var config = new GameObject("effects").AddComponent<KAnimationEffectConfig>();
		config.transform.localPosition = new Vector3(10, 0, 0);
		config.transform.localScale = new Vector3(2, 2, 2);
		config.animations = new[] { Anim("fly", true, false), Anim("grow", false, true), Anim("pop", true, true) };
		return config;
	}

	[Fact]
	public void NamedEffectMovesAndScalesOverItsDurationAndCompletesOnce()
	{
		EngineLoop.Reset();
		var done = new List<string>();
		var target = new GameObject("target").transform;
		Config(done).StartAnimationByName("pop", target);
		// Each effect lasts 0.2 seconds, 10 frames, so after 5 the target, starting at x 0 and
		// scale 1, must sit strictly between its start and the config's (10, 0, 0) and scale 2.
		EngineLoop.RunFrames(5);
		Assert.InRange(target.localPosition.x, 1f, 9f);
		Assert.InRange(target.localScale.x, 1.1f, 1.9f);
		EngineLoop.RunFrames(20);
		Assert.Equal(new Vector3(10, 0, 0), target.localPosition);
		Assert.Equal(new Vector3(2, 2, 2), target.localScale);
		Assert.Equal(new[] { "pop" }, done);
	}

	[Fact]
	public void NamedEffectFadesAWidgetsAlphaAndColour()
	{
		EngineLoop.Reset();
		var config = Config(new List<string>());
		var fade = Anim("fade", false, false);
		fade.useAlpha = fade.useColor = true;
		fade.alpha = 0.25f;
		config.animations = new[] { fade };
		var label = new GameObject("label").AddComponent<UILabel>();
		config.StartAnimationByName("fade", label);
		EngineLoop.RunFrames(5);
		Assert.InRange(label.alpha, 0.3f, 0.95f);
		EngineLoop.RunFrames(20);
		Assert.Equal(0.25f, label.color.a);
	}

	[Fact]
	public void SequencePlaysItsPartsInOrder()
	{
		EngineLoop.Reset();
		var done = new List<string>();
		var target = new GameObject("target").transform;
		var seq = new KAnimationEffectConfig.AnimationSequence { sequenceName = "intro", anims = new[] { "fly", "grow" } };
		Config(done).gameObject.AddComponent<KAnimationEffect>().PlaySequence(seq, target);
		// Frame 5 is mid fly with the scale untouched; frame 15 has fly finished and grow five
		// frames in; frame 25 has grow finished, and the completions must arrive as fly, grow,
		// then the sequence's own name.
		EngineLoop.RunFrames(5);
		Assert.InRange(target.localPosition.x, 1f, 9f);
		Assert.Equal(1f, target.localScale.x);
		EngineLoop.RunFrames(10);
		Assert.Equal(10f, target.localPosition.x);
		Assert.InRange(target.localScale.x, 1.1f, 1.9f);
		EngineLoop.RunFrames(10);
		Assert.Equal(2f, target.localScale.x);
		Assert.Equal(new[] { "fly", "grow", "intro" }, done);
	}

	[Fact]
	public void PathCameraTweensCameraFieldOfViewAndTarget()
	{
		EngineLoop.Reset();
		var cam = new GameObject("Main Camera").AddComponent<Camera>();
		var look = new GameObject("Look").transform;
		var path = new GameObject("path").AddComponent<PathCamera>();
		var to = new GameObject("camera").transform;
		to.parent = path.transform;
		to.position = new Vector3(0, 5, -10);
		var lookTo = new GameObject("target").transform;
		lookTo.parent = path.transform;
		lookTo.position = new Vector3(0, 0, 20);
		path.camera = new HoTweenConfig.TweenParmsConfig { name = "Main Camera", durationTime = 0.4f, timeScale = 1, usePos = true, useFieldOfView = true, fieldOfView = 30 };
		path.target = new HoTweenConfig.TweenParmsConfig { name = "Look", durationTime = 0.4f, timeScale = 1, usePos = true };
		path.animationTarget = true;
		path.onCameraUpdate();
		// After 10 of 20 frames the camera is between heights 0 and 5 and its field of view
		// between the Camera default of 60 and 30; after 25 frames both end exactly, Look reaches
		// (0, 0, 20) and both begin flags are cleared.
		EngineLoop.RunFrames(10);
		Assert.InRange(cam.transform.position.y, 1f, 4f);
		Assert.InRange(cam.fieldOfView, 35f, 55f);
		EngineLoop.RunFrames(15);
		Assert.Equal(new Vector3(0, 5, -10), cam.transform.position);
		Assert.Equal(30f, cam.fieldOfView);
		Assert.Equal(new Vector3(0, 0, 20), look.position);
		Assert.False(path.beginCamera || path.beginTarget);
	}

	[Fact]
	public void CameraBlinkDrawsOverlayWithItsAlpha()
	{
		EngineLoop.Reset();
		var blink = new GameObject("blink").AddComponent<KCameraBlink>();
		blink.blinkTexture = new Texture();
		// GUI.drawn is a static list shared by all tests, so it is cleared right before the one
		// frame whose drawing is checked.
		GUI.drawn.Clear();
		EngineLoop.RunFrames(1);
		var d = Assert.Single(GUI.drawn);
		Assert.Same(blink.blinkTexture, d.texture);
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), d.rect);
		Assert.Equal(1f, d.color.a);
	}

	[Fact]
	public void LogBufferNormalPushAndAnimationPointEvents()
	{
		EngineLoop.Reset();
		KLog.Clear();
		KLog.LogWarning("careful");
		Assert.Contains("careful", KLog._logStringBuilder.ToString());
		KLog.Clear();
		Assert.Equal("", KLog._logStringBuilder.ToString());
		Vector3 n;
		KGeometryUtils.CalculateNormal(Vector3.zero, new Vector3(2, 0, 0), out n);
		Assert.Equal(new Vector3(0, -1, 0), n);
		IList<int> list = new List<int>();
		list.Push(7);
		Assert.Equal(new[] { 7 }, list);
		var point = new GameObject("foot").AddComponent<KAnimationPoint>();
		KAnimationPoint got = null;
		Action<KAnimationPoint> h = p => got = p;
		// The handler is removed straight after the call because the event is static and would
		// otherwise keep writing into this test's local.
		KAnimationPoint.AnimationPointEvent += h;
		point.FootDown();
		KAnimationPoint.AnimationPointEvent -= h;
		Assert.Same(point, got);
	}
}
