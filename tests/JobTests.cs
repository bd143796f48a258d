/*
 * Drives the game through Host's scenes and typed commands, or by setting Input and calling
 * Engine.Frame directly. It then asserts on objects looked up by name, on script statics and on
 * saved progress. Each test first puts the statics back and loads a scene, and Play then taps Go
 * and runs one frame. At timeScale 1 a frame is 1/60 second, so 60 frames make one second of game
 * time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the host's scenes, the stand-in's frames and typed commands.</summary>
public class JobTests
{
	/// <summary>A fresh start in a scene, with the statics a new install would have.</summary>
	static void Start(string scene, int opl = 0)
	{
		// Statics survive a scene load, since Engine.Load clears only objects and coroutines.
		// Saved progress, time scale, the quit flag and the script flags are therefore reset
		// before each test.
		PlayerPrefs.SetInt("opl", opl);
		Time.timeScale = 1;
		Engine.quit = false;
		GAMEStates.ispauseActive = false;
		fade.fadeoutMenu = false;
		fagde.isFading = false;
		Particalcollission.i = Particalcollission.j = Particalcollission.k = Particalcollission.f = 0;
		// Going through Host.Run also runs Host's static constructor, which installs the scene
		// builder that Engine.Load calls.
		Run("load " + scene);
	}

	/// <summary>
	/// Unlike Main, this does not catch a failing command, so the exception fails the test.
	/// </summary>
	static void Run(params string[] commands) { foreach (var c in commands) Host.Run(c); }
	static GameObject O(string name) => Host.Named(name);

	/// <summary>A level after Go, with the gameplay running.</summary>
	static void Play(string level = "Level1", int opl = 0)
	{
		Start(level, opl);
		Run("tap Go", "wait 1");
	}

	static string Printed(params string[] commands)
	{
		// Console output is captured only for these commands and is restored in finally, even if
		// one of them throws.
		var old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try { Run(commands); }
		finally { Console.SetOut(old); }
		return text.ToString();
	}

	[Fact]
	public void MenuShowsAndCachesAds()
	{
		Start("MenuScene");
		// The first frame and the More message together must print exactly these six calls in this
		// order. The empty last entry stands for the final newline.
		Assert.Equal(string.Join(Environment.NewLine,
			"Chartboost: showInterstitial Default", "Chartboost: cacheInterstitial Default",
			"Chartboost: cacheRewardedVideo Default", "Chartboost: showRewardedVideo Default",
			"Chartboost: cacheMoreApps Default", "Chartboost: showMoreApps Default", ""),
			Printed("wait 1", "button UiRoot More"));
	}

	[Fact]
	public void PlayFadesTheMenuAndHidesUiRootASecondLater()
	{
		Start("MenuScene");
		Run("button UiRoot Play");
		Assert.True(O("LevelSelect").activeSelf);
		// Thirty frames at 1/60 second make half a second. By then alpha reads 0.5 and UiRoot is
		// still shown.
		Run("wait 30");
		Assert.Equal(0.5f, O("MenuPanel").GetComponent<UIPanel>().alpha, 3);
		Assert.True(O("UiRoot").activeSelf);
		Run("wait 31");
		Assert.Equal(0f, O("MenuPanel").GetComponent<UIPanel>().alpha);
		Assert.False(fade.fadeoutMenu);
		Assert.False(O("UiRoot").activeSelf);
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		Start("MenuScene");
		// OpenURL only prints its argument, so the test reads the console.
		Assert.Contains("OpenURL: market://details?id=com.example.rescueflight", Printed("button UiRoot Rate"));
	}

	[Fact]
	public void BackKeyQuitsTheMenuAndLeavesTheLevelSelect()
	{
		Start("MenuScene");
		Run("key Escape");
		Assert.True(Engine.quit);

		Start("MenuScene");
		Run("button UiRoot Play", "wait 61");
		var levelSelect = O("LevelSelect");
		// Here Escape reloads the menu instead of quitting. The load at the end of the frame
		// rebuilds every object, so the LevelSelect found afterwards is a new one.
		Run("key Escape");
		Assert.False(Engine.quit);
		Assert.NotSame(levelSelect, O("LevelSelect"));
		Assert.True(O("UiRoot").activeSelf);
	}

	[Fact]
	public void LevelSelectUnlocksSavedLevelsAndLoadsATappedOne()
	{
		Start("MenuScene", opl: 1);
		Run("button UiRoot Play", "wait 61");
		// With opl 1 the level 2 button is unlocked, with its tint cleared and its collider on,
		// while level 3 stays locked.
		Assert.Equal(Color.clear, O("2").GetComponent<SpriteRenderer>().color);
		Assert.True(O("2").GetComponent<BoxCollider>().enabled);
		Assert.False(O("3").GetComponent<BoxCollider>().enabled);

		Run("tap back");
		Assert.True(O("UiRoot").activeSelf);
		Assert.Equal(1f, O("MenuPanel").GetComponent<UIPanel>().alpha);

		// References are taken before the release frame, because the Level2 load at its end
		// replaces every object and O would then find the level's objects. The last asserts read
		// the old menu objects as they were left.
		var button = O("2");
		var levels = O("Levels");
		var loading = O("loading");
		Input.mousePosition = button.transform.position;
		Input.mouseDown = true;
		Engine.Frame();
		Input.mouseDown = false;
		Assert.Equal(Color.gray, button.GetComponent<SpriteRenderer>().color);
		Input.mouseUp = true;
		Engine.Frame();
		Input.mouseUp = false;
		Assert.Equal(Color.white, button.GetComponent<SpriteRenderer>().color);
		Assert.True(fagde.isFading);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.False(levels.activeSelf);
		Assert.True(loading.activeSelf);
	}

	[Fact]
	public void GaragePaintsTheHeliAndGoStartsPlay()
	{
		Start("Level1");
		var parts = new[] { O("body"), O("rotor"), O("tail") };
		foreach (var (button, colour) in new[] { ("red", Color.red), ("yellow", Color.yellow), ("Blue", Color.blue), ("Green", Color.green) })
		{
			Run("tap " + button);
			Assert.All(parts, p => Assert.Equal(colour, p.GetComponent<Renderer>().material.color));
		}
		Run("key t");
		Assert.Equal(Color.gray, parts[0].GetComponent<Renderer>().material.color);
		Run("key y");
		Assert.Equal(Color.blue, parts[0].GetComponent<Renderer>().material.color);
		Assert.Equal(Color.green, parts[1].GetComponent<Renderer>().material.color);

		Run("tap Go");
		Assert.False(O("BgGrage").activeSelf);
		Assert.False(O("GarageHeli").activeSelf);
		Assert.All(new[] { "UIGamePlay", "UiRoot", "PlayerHeli" }, n => Assert.True(O(n).activeSelf));
		Assert.True(fagde.isFading);
		Assert.False(O("Controls").activeSelf);
		Run("wait 1");
		Assert.True(O("Controls").activeSelf);
	}

	[Fact]
	public void HoldingPFliesForwardWithoutGravity()
	{
		Play();
		Run("hold P 60");
		Assert.Equal(20f, O("PlayerHeli").transform.position.z, 3);
		Assert.False(O("PlayerHeli").GetComponent<Rigidbody>().useGravity);
		// Gravity returns on the first frame without P.
		Run("wait 1");
		Assert.True(O("PlayerHeli").GetComponent<Rigidbody>().useGravity);
	}

	[Fact]
	public void HoldingLSpraysAndCostsHealth()
	{
		Play();
		var water = O("waterfall");
		var emitter = water.GetComponent<EllipsoidParticleEmitter>();
		Run("hold L 10");
		Assert.False(O("UIGamePlay").GetComponent<AudioSource>().mute);
		Assert.True(O("SideCam").activeSelf);
		Assert.True(water.GetComponent<Particalcollission>().enabled);
		Assert.Equal((1.69f, 2f, 4f), (emitter.minSize, emitter.maxSize, emitter.minEnergy));
		Assert.Equal(99f, playerhealth.health, 3);
		Run("wait 1");
		Assert.True(O("UIGamePlay").GetComponent<AudioSource>().mute);
		Assert.False(O("SideCam").activeSelf);
		Assert.False(water.GetComponent<Particalcollission>().enabled);
		Assert.Equal((0f, 0f, 0f), (emitter.minSize, emitter.maxSize, emitter.minEnergy));
		// While the game is paused, holding L neither costs health nor enables the collision
		// script.
		Run("key Escape", "hold L 10");
		Assert.Equal(99f, playerhealth.health, 3);
		Assert.False(water.GetComponent<Particalcollission>().enabled);
	}

	[Fact]
	public void FireHitsCountOnlyWhileSpraying()
	{
		Play();
		Run("hit Fire1");
		Assert.Equal(0, Particalcollission.i);
		// The hits come right after the held frame, with no frame between, so the spray state that
		// frame set still stands. Fire4 hit twice gives f 2, one count per hit.
		Run("hold L 1", "hit Fire1", "hit Fire2", "hit Fire3", "hit Fire4", "hit Fire4");
		Assert.Equal((1, 1, 1, 2), (Particalcollission.i, Particalcollission.j, Particalcollission.k, Particalcollission.f));
	}

	[Fact]
	public void HealthBarScalesAndEmptyHealthFails()
	{
		Play();
		Run("hold L 100");
		Assert.Equal(0.9f, O("healthbar").transform.localScale.x, 3);
		playerhealth.health = 0;
		Run("wait 40");
		Assert.True(O("failed").activeSelf);
	}

	[Fact]
	public void TimerCountsDownShowsMinutesAndFailsAtZero()
	{
		Play();
		var timer = O("UIGamePlay").GetComponent<timerscript>();
		// Adding one frame's deltaTime leaves 75.25 after the next frame. That is 1 minute, 15
		// seconds and 25 hundredths, shown as 01:15:25.
		timer.time = 75.25f + Time.deltaTime;
		Run("wait 1");
		Assert.Equal("01:15:25", O("timer").GetComponent<TextMesh>().text);
		// Pausing sets timeScale to 0, so deltaTime is 0 and the timer does not move during the 10
		// frames.
		Run("key Escape", "wait 10");
		Assert.Equal(75.25f, timer.time);
		Run("key Escape");
		// Half a frame left runs out on the next frame. The text then keeps its last value instead
		// of showing a time below zero.
		timer.time = Time.deltaTime / 2;
		Run("wait 40");
		Assert.True(O("failed").activeSelf);
		Assert.Equal("01:15:25", O("timer").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PickupShowsTheTextAndACrashFails()
	{
		Play();
		Run("trigger point");
		Assert.False(O("point").activeSelf);
		Assert.True(O("text").activeSelf);
		Run("collide Ground");
		Assert.True(O("2").activeSelf);
		Assert.False(O("body").activeSelf);
		Assert.False(O("buttons").activeSelf);
		Run("wait 39");
		Assert.True(O("failed").activeSelf);
	}

	[Fact]
	public void LevelEndShowsThePanel39FramesLaterAndSavesProgress()
	{
		// Finishing Level3 raises opl from 1 to 3, and the panel appears on frame 39, not 38.
		Play("Level3", opl: 1);
		Run("button UIGamePlay isfinish");
		Assert.False(O("buttons").activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("opl"));
		Run("wait 38");
		Assert.False(O("complete").activeSelf);
		Run("wait 1");
		Assert.True(O("complete").activeSelf);
		Assert.True(GAMEStates.ispauseActive);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Play();
		Run("key Escape", "wait 1");
		Assert.True(O("pause").activeSelf);
		Assert.False(O("buttons").activeSelf);
		Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
		Run("key Escape", "wait 1");
		Assert.False(O("pause").activeSelf);
		Assert.True(O("buttons").activeSelf);
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));

		Run("key Escape", "button UIGamePlay resetvalue");
		Assert.False(GAMEStates.ispauseActive);
		Assert.True(O("loading").activeSelf);
	}

	[Fact]
	public void FadeOutAndPingpongFadeIn()
	{
		Start("Level1");
		fagde.isFading = true;
		Run("wait 15");
		Assert.Equal(0.5f, O("Fade").GetComponent<SpriteRenderer>().color.a, 3);
		Assert.Equal(0.25f / 3, O("Blink").GetComponent<UISprite>().color.a, 3);
		Run("wait 15");
		Assert.False(fagde.isFading);
		Run("wait 150");
		Assert.Equal(1f, O("Blink").GetComponent<UISprite>().color.a, 2);
	}

	[Fact]
	public void ALockedLevelButtonIsNeverHit()
	{
		Start("MenuScene");
		// A locked button has its collider off, so Raycast passes it by: no level loads and the
		// tint stays dark.
		Run("button UiRoot Play", "wait 1", "tap 2");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(new Color(0, 0, 0, 0.5f), O("2").GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void OnlyTheFirstLevelEndCountsAndEscapeThenDoesNothing()
	{
		Play();
		// After isfinish, the later isfailed is ignored and neither Escape pauses, even across the
		// frame on which the complete panel appears.
		Run("button UIGamePlay isfinish", "button UIGamePlay isfailed", "key Escape", "wait 38", "key Escape", "wait 1");
		Assert.True(O("complete").activeSelf);
		Assert.False(O("failed").activeSelf);
		Assert.False(O("pause").activeSelf);
		Assert.False(O("buttons").activeSelf);
	}

	[Theory]
	[InlineData("Level10", 5)]
	[InlineData("Level2", 5)]
	public void Level10AndALowerLevelLeaveProgressAsItIs(string level, int opl)
	{
		Play(level, opl);
		Run("button UIGamePlay isfinish");
		// Finishing neither the last level nor a level below the saved progress changes opl, which
		// stays at 5 in both cases.
		Assert.Equal(opl, PlayerPrefs.GetInt("opl"));
	}
}
