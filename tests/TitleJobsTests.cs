/*
 * The tests drive the title, menu, opening, debug and trade-law scenes with typed commands. They
 * check menu modes, which sound sources play and the lines printed by the host's screen command.
 * On the fresh data the first start plays the opening and sets flag 0 to 1, so tests wanting the
 * menu reload Title and start again. Saved looks in the folder Play.Start made. The progress test
 * moves the clock forward between quit and restart and moves it back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Mode = MenuControl.EMenuMode;

// The jobs that start at the title: start, credits/news, quit, the opening, the debug and trade-law scenes,
// saved progress and sound.
public class TitleJobsTests : JobTests
{
	// What `screen` prints, one line each.
	static List<string> Screen()
	{
		int n = Play.Log.Count;
		Play.Type("screen");
		return Play.Log.GetRange(n + 1, Play.Log.Count - n - 1);
	}

	static AudioSource Source(string name)
	{
		return SoundManager.instance.transform.Find(name).GetComponent<AudioSource>();
	}

	static Mode MenuMode()
	{
		return Play.Find<MenuControl>().MenuMode;
	}

	static bool Saved()
	{
		// True only when the folder exists and holds at least one file; subfolders alone do not
		// count.
		return Directory.Exists(Play.DataPath) && Directory.GetFiles(Play.DataPath).Length > 0;
	}

	[Fact]
	public void StartGame_FirstRunPlaysTheOpening_LaterOpensTheMenu()
	{
		Assert.Contains("VerText: " + GlobalObject.instance.DrawVersion, Screen());
		Play.Type("call TitleScene.OnClickGameStart");
		Assert.NotNull(Play.Find<EventPageScroll>());
		Assert.Equal(1, GlobalObject.GetFlag(0));
		Assert.True(Source("BGM2").isPlaying);

		Play.Type("scene Title", "call TitleScene.OnClickGameStart", "wait 0.1");
		// Reloading Title must not leave a second SoundManager, and the menu's BGM0 replaces the
		// opening's BGM2.
		Assert.Single(Engine.SceneObjects(), go => go.name == "SoundManager");
		Assert.Equal(Mode.eMenuModeAreaSelect, MenuMode());
		Assert.True(Source("BGM0").isPlaying);
		Assert.False(Source("BGM2").isPlaying);
	}

	[Fact]
	public void CreditsAndNews_OpenInTheMenu_AndBackReturnsToTitle()
	{
		Play.Type("call TitleScene.OnClickGotoCredits");
		Assert.NotNull(Play.Find<EventPageScroll>()); // the first run shows the opening instead
		Play.Type("scene Title", "call TitleScene.OnClickGotoCredits", "wait 0.1");
		Assert.Equal(Mode.eMenuModeCreditsViewer, MenuMode());
		Play.Type("call MenuControl.OnClickReturnPrevious", "wait 0.1");
		Assert.NotNull(Play.Find<TitleScene>());
		Play.Type("call TitleScene.OnClickGotoInformation", "wait 0.1");
		Assert.Equal(Mode.eMenuModeNewsInformation, MenuMode());
		Play.Type("call MenuControl.OnClickReturnPrevious", "wait 0.1");
		Assert.NotNull(Play.Find<TitleScene>());
	}

	[Fact]
	public void BackKeyOnTitle_AsksFirst_ThenSavesAndQuits()
	{
		Play.Type("key Escape");
		// Escape on the title asks first; QuitNoButton closes the question without quitting, and
		// its Yes button is no longer listed.
		Assert.Contains("QuitMesText: ゲームを終了しますか？", Screen());
		Play.Type("tap QuitNoButton");
		Assert.DoesNotContain("[button] QuitYesButton", Screen());
		Assert.False(Engine.QuitRequested);
		Play.Type("key Escape", "tap QuitYesButton");
		Assert.True(Engine.QuitRequested);
		Assert.True(Saved());
	}

	static void PageThroughOpening()
	{
		// Three taps, each followed by 2 s, reach page 4 of 4, and a last tap leaves the opening.
		for (int i = 0; i < 3; i++) Play.Type("tap NextPageButton", "wait 2");
		Assert.Contains("Subtitling: オープニング 4/4", Screen());
		Play.Type("tap NextPageButton", "wait 0.1");
	}

	[Fact]
	public void Opening_PagesThroughToTheMenu_AndAReplayReturnsToOptions()
	{
		Play.Type("call TitleScene.OnClickGameStart", "tap NextPageButton", "wait 2");
		Assert.Contains("Subtitling: オープニング 1/4", Screen()); // the page button waits 0.5 s
		PageThroughOpening();
		Assert.Equal(Mode.eMenuModeAreaSelect, MenuMode());

		// Replaying from the menu sets flag 0 to 2, and the end of the opening goes to the option
		// menu instead of area select.
		Play.Type("call MenuControl.OnClickGotoOPViewer", "wait 1");
		Assert.Equal(2, GlobalObject.GetFlag(0));
		PageThroughOpening();
		Assert.Equal(Mode.eMenuModeOptionMenu, MenuMode());
	}

	[Fact]
	public void DebugMenu_TogglesProgress_ChangesValues_AndResets()
	{
		Play.Type("scene DebugMenu", "tap Area2", "tap Stage3");
		// Area2 sets gArea[1] and colours its button cyan. Stage3 gives area index 1, stage index
		// 2 the pass mark at gStageNum + 2.
		Assert.Equal(1, GlobalObject.gArea[1]);
		Assert.Equal(Color.cyan, GameObject.Find("Area2").GetComponent<Button>().colors.normalColor);
		Assert.Equal(GlobalObject.instance.StagePassingMark[GlobalObject.gStageNum + 2], GlobalObject.GetScore(1, 2));
		int chara = GlobalObject.gGetHoshikui[1];
		Play.Type("call DebugMenu.OnClickDebugCharacter", "tap Character2");
		Assert.NotEqual(chara, GlobalObject.gGetHoshikui[1]);
		Play.Type("call DebugMenu.OnClickDebugStamina", "call DebugMenu.OnClickStaminaEmpty", "call DebugMenu.OnClickAddStar");
		List<string> screen = Screen();
		Assert.Contains("StaminaText: 0/7", screen);
		Assert.Contains("StarText: ★ 10000", screen);
		Play.Type("call DebugMenu.OnClickDebugFlags", "call DebugMenu.OnClickChangeFlag 5");
		Assert.Equal(1, GlobalObject.GetFlag(5));

		// Initializing clears area, score and flags and refills stamina to 7/7.
		Play.Type("call DebugMenu.OnClickDataInitialize");
		Assert.Equal(0, GlobalObject.gArea[1]);
		Assert.Equal(0, GlobalObject.GetScore(1, 2));
		Assert.Equal(0, GlobalObject.GetFlag(5));
		Play.Type("call DebugMenu.OnClickDebugStamina");
		Assert.Contains("StaminaText: 7/7", Screen());
		Play.Type("call DebugMenu.OnClickDebugMenuClose");
		Assert.NotNull(Play.Find<TitleScene>());
	}

	[Fact]
	public void TradeLaw_ReturnsToOptions_AndTheBackKeySavesAndQuits()
	{
		// Trade-law quit returns to the option menu. Escape there saves and quits without asking.
		Play.Type("scene TradeLaw", "call TradeLaw.OnClickQuit", "wait 0.1");
		Assert.Equal(Mode.eMenuModeOptionMenu, MenuMode());
		Play.Type("scene TradeLaw", "key Escape");
		Assert.True(Engine.QuitRequested);
		Assert.True(Saved());
	}

	[Fact]
	public void Progress_SurvivesQuitAndStart_WithStaminaRecoveredMeanwhile()
	{
		GlobalObject.gGetHoshiNumberTotal = 500;
		GlobalObject.SetFlag(0, 1);
		GlobalObject.SetFlag(3, 1);
		GlobalObject.SetHoshikui(1);
		GlobalObject.gBGMVolume = 0.25f;
		GlobalObject.gSEVolume = 0.5f;
		GlobalObject.SetStamina(3);
		// Stamina is set to 3 and its recovery time reset before quitting; after the clock moves
		// 1,201,000 ms the test expects 5.
		GlobalObject.ResetStaminaRecoveryTime();
		Play.Type("key Escape", "tap QuitYesButton");
		Assert.True(Engine.QuitRequested);

		const long closed = 2 * 600000L + 1000; // 20 minutes pass while the game is closed
		// The shift is undone in finally, so a failing assert still restores the clock.
		GlobalObject.SetAdditionalTime(closed);
		try
		{
			Host.Start();
			Play.Type("call TitleScene.OnClickGameStart", "wait 0.1");
			List<string> screen = Screen();
			Assert.Contains("HoshiTakeNumberText: 500", screen);
			Assert.Contains("StaminaNowText: 5", screen);
			Assert.Equal(1, GlobalObject.GetFlag(3));
			Assert.Equal(1, GlobalObject.GetHoshikui());
			Assert.Equal(0.25f, Source("BGM0").volume);
			Assert.Equal(0.5f, Source("SE0").volume);
		}
		finally { GlobalObject.SetAdditionalTime(-closed); }
	}

	[Fact]
	public void Sound_BgmPerScene_AndEffectsAtTheSetVolumes()
	{
		Play.Type("call TitleScene.OnClickGameStart");
		Assert.True(Source("BGM2").isPlaying);
		// Starting the game plays SEData[0] as a one-shot on SE0.
		Assert.Same(SoundManager.instance.SEData[0], Source("SE0").lastOneShot);

		Play.Type("scene Title", "call TitleScene.OnClickGameStart", "wait 0.1", "call MenuControl.OnClickGotoOptionMenu",
			"call MenuControl.OnClickGotoSoundSettingsMenu", "slider VolumeBGMSetting 0.3", "slider VolumeSESetting 0.6");
		Assert.True(Source("BGM0").isPlaying);
		Assert.False(Source("BGM2").isPlaying);
		Assert.Equal(0.3f, Source("BGM0").volume);
		Assert.Equal(0.6f, Source("SE0").volume);

		Play.Type("call MenuControl.OnClickReturnPrevious", "call MenuControl.OnClickGoStageSelect 1", "call MenuControl.OnClickGotoStage 1", "wait 2",
			"tap TutorialCloseButton", "wait 5");
		// The volume set on the sound menu carries into the stage's BGM1.
		Assert.True(Source("BGM1").isPlaying);
		Assert.Equal(0.3f, Source("BGM1").volume);
	}
}
