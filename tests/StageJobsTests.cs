/*
 * The tests play the stage scenes through Play's typed host commands. Each test calls Stage to set
 * flags, pass the Menu and open a stage, then advances game time with wait lines or Until polling.
 * It then checks the Player's state, the text of active scene objects and the saved globals. Stage
 * sets the player field that X, ToGoal and the tests read, so it must run first. Some tests call
 * Host.Start again and then check values kept across it, calling Stage once more to reach a stage
 * and find the player again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = Player.EGameState;
using Flag = GlobalObject.EFlag;

// The stage jobs, started from the Menu as `dotnet run --project host` starts them.
public class StageJobsTests : JobTests
{
	/// <summary>
	/// Null until Stage finds it after the stage loads, so X and ToGoal only work after Stage.
	/// </summary>
	Player player;

	// Past the opening and the Menu's first-time windows into stage n of the area; tutorialSeen: flag 1 done.
	void Stage(int n, bool tutorialSeen = true, int area = 1)
	{
		// FirstPlayWaitsForTheTutorialPanels shows 4 is the value this flag holds once both panels
		// are closed. With tutorialSeen false the flag keeps its fresh value and the panels
		// appear.
		if (tutorialSeen) GlobalObject.SetFlag((int)Flag.eFlag_Tutorial1, 4);
		Play.Menu();
		// The 1.1 second wait comes before Find<Player> so that the stage's player exists when it
		// is looked up.
		Play.Type("call MenuControl.OnClickGoStageSelect " + area,
			"call MenuControl.OnClickGotoStage " + n, "wait 1.1");
		player = Play.Find<Player>();
	}

	// Waits (a quarter second at a time) until the condition holds.
	static void Until(Func<bool> done, float max = 40)
	{
		// The condition is checked before each wait, so one that already holds costs no game time.
		// t counts waited seconds: with max 1 at most four waits run (t = 0, 0.25, 0.5, 0.75) and
		// the fifth check fails the test.
		for (float t = 0; !done(); t += 0.25f)
		{
			Assert.True(t < max, "timed out");
			Play.Type("wait 0.25");
		}
	}

	float X { get { return player.transform.position.x; } }

	// The run to the goal: the pit is jumped with a touch.
	void ToGoal()
	{
		// The direction check matters because the player can run leftward past the same x, as
		// StumbleBlockWaterAndSignboards shows. The touch is sent once, so if it misses the jump
		// the GameResult wait fails after its 40 seconds.
		Until(() => X > 81.5f && player.direction > 0 && player.transform.position.y < 1);
		Play.Type("touch");
		Until(() => Play.Find<GameResult>() != null);
	}

	static string Text(string name)
	{
		// SingleOrDefault gives null when no active object has the name and throws when more than
		// one does, so names read here must be unique among active objects.
		return Shown(name).Select(go => go.GetComponent<Text>().text).SingleOrDefault();
	}

	static GameObject Object(string name)
	{
		// Unlike Shown, this includes inactive objects and takes the first match. That lets
		// Gimmicks read WarpRock after it is hidden, and null here means no object of that name
		// exists at all.
		return Engine.SceneObjects().FirstOrDefault(go => go.name == name);
	}

	static MenuControl.EMenuMode MenuMode()
	{
		return Play.Find<MenuControl>().MenuMode;
	}

	[Fact]
	public void PlayAStage_IntroRunStarsGoal()
	{
		Stage(1);
		// Before the run the intro shows the stage title, a target of 3 and a high score of 0 from
		// the fresh data.
		Assert.Equal("Stage 1-1", Text("Text"));
		Assert.Equal("3", Text("StartEffectTargetNum"));
		Assert.Equal("0", Text("StartEffectHighNum"));
		// Still eReady at 4 s but moving by 4.6 s; the two waits bracket the moment the run
		// starts.
		Play.Type("wait 4");
		Assert.Equal(State.eReady, player.getStatus());
		Play.Type("wait 0.6");
		Assert.Equal(State.eMove, player.getStatus());
		Assert.True(SoundManager.instance.transform.Find("BGM1").GetComponent<AudioSource>().isPlaying);
		Until(() => X > 10);
		Assert.Equal("3", Text("Num"));
		Assert.Equal(1f, Play.Find<Slider>().value);
		Transform cam = Play.Find<CameraControl>().transform;
		// Comparing as Vector2 drops z, so only the follow offset of +5 in x and +1 in y is
		// checked.
		Assert.Equal(new Vector2(X + 5, player.transform.position.y + 1), (Vector2)cam.position);
		ToGoal();
		Assert.Equal(State.eStageClear, player.getStatus());
		// Area index 0, stage index 0 keeps the 6 stars counted on the way, the same number Num
		// shows in Gimmicks once the treasure star is taken.
		Assert.Equal(6, GlobalObject.GetScore(0, 0));
		Assert.Contains("[Scene] Result", Play.Log);
		Assert.Equal(1, GlobalObject.gPlayingTimes);
	}

	[Fact]
	public void FirstPlayWaitsForTheTutorialPanels()
	{
		Stage(5, tutorialSeen: false);
		// Without the flag, stage 5 opens Tutorial1 and holds the player in eTutorial even after 6
		// s, longer than the 4.6 s start in PlayAStage_IntroRunStarsGoal.
		Assert.Single(Shown("Tutorial1(Clone)"));
		Play.Type("wait 6");
		Assert.Equal(State.eTutorial, player.getStatus());
		Play.Type("tap TutorialCloseButton", "wait 0.1");
		Assert.Single(Shown("Tutorial2(Clone)"));
		Assert.Equal(State.eTutorial, player.getStatus());
		Play.Type("tap TutorialCloseButton", "wait 0.1");
		Assert.Equal(State.eReady, player.getStatus());
		Assert.Empty(Shown("Tutorial2(Clone)"));
		// Closing both panels stores 4 for Tutorial1 and Tutorial2 and leaves Tutorial3 at 0.
		Assert.Equal(new[] { 4, 4, 0 }, new[] { Flag.eFlag_Tutorial1, Flag.eFlag_Tutorial2, Flag.eFlag_Tutorial3 }.Select(f => GlobalObject.GetFlag((int)f)));
		Play.Type("wait 4.6");
		Assert.Equal(State.eMove, player.getStatus());
	}

	[Fact]
	public void APanelLeftOpenByAQuitShowsAgainBeforeTheNextStagesTutorial()
	{
		Stage(1, tutorialSeen: false);
		Assert.Single(Shown("Tutorial1(Clone)"));
		// Escape in a stage quits while the first panel is still open, so after the restart stage
		// 5 shows Tutorial1 again before Tutorial2.
		Play.Type("key Escape");
		Host.Start();
		Stage(5, tutorialSeen: false);
		Assert.Single(Shown("Tutorial1(Clone)"));
		Play.Type("tap TutorialCloseButton", "wait 0.1");
		Assert.Single(Shown("Tutorial2(Clone)"));
		Play.Type("tap TutorialCloseButton", "wait 0.1");
		Assert.Equal(State.eReady, player.getStatus());
	}

	[Fact]
	public void StumbleBlockWaterAndSignboards()
	{
		Stage(1);
		Until(() => X > 42.5f);
		// A touch past x 42.5 gives eKnockBack within one second and Num reads 5. The player then
		// goes to eDown and back to eMove, each within its own time limit.
		Play.Type("touch");
		Until(() => player.getStatus() == State.eKnockBack, 1);
		Assert.Equal("5", Text("Num"));
		Until(() => player.getStatus() == State.eDown, 2);
		Until(() => player.getStatus() == State.eMove, 4);
		// The player turns left after passing x 54 and turns back right between x 44 and 48.
		Until(() => player.direction < 0);
		Assert.True(X > 54);
		Until(() => player.direction > 0);
		Assert.InRange(X, 44, 48);
		Until(() => player.IsSwim);
		// While swimming, gravity is 0.5 and jump force 1.5; leaving the water restores 5 and 20.
		Assert.Equal(0.5f, player.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(1.5f, player.jumpForce);
		Assert.True(Object("Model").GetComponent<Animator>().GetBool("isSwim"));
		Until(() => !player.IsSwim);
		Assert.Equal(5f, player.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(20f, player.jumpForce);
	}

	[Fact]
	public void Gimmicks()
	{
		Stage(1);
		Transform rising = Object("UpMoveObject").transform;
		// The rising object climbs more than 2 units in the first second and is gone by the
		// fourth.
		float y = rising.position.y;
		Play.Type("wait 1");
		Assert.True(rising.position.y > y + 2);
		Play.Type("wait 3");
		Assert.Null(Object("UpMoveObject"));
		UpperFloorSpawn spawn = Play.Find<UpperFloorSpawn>();
		Assert.False(spawn.isPlay);
		// Past x 13 the treasure box is open with its collider off. The floor spawner runs from x
		// 17, lifting its first child, and stops by x 23, when the treasure star is taken and Num
		// reads 6.
		Until(() => X > 13);
		Assert.False(Object("TreasureBox").GetComponent<BoxCollider2D>().enabled);
		Assert.True(Object("TreasureBox").GetComponent<Animator>().GetBool("IsOpen"));
		Until(() => X > 17);
		Assert.True(spawn.isPlay);
		float floor = spawn.transform.GetChild(0).position.y;
		Play.Type("wait 0.5");
		Assert.True(spawn.transform.GetChild(0).position.y > floor);
		Until(() => X > 23);
		Assert.False(spawn.isPlay);
		Assert.Null(Object("TreasureStar"));
		Assert.Equal("6", Text("Num"));
		// These are checked once the player heads right past x 75.
		Until(() => X > 75 && player.direction > 0);
		Assert.Equal(new Vector3(74, 8, 0), Object("WarpObject").transform.position);
		Assert.False(Object("WarpRock").activeSelf);
		Assert.Equal(Quaternion.Euler(0, 0, 15), Object("BalanceFloor").transform.rotation);
	}

	[Fact]
	public void PauseResumeRetryAndQuit()
	{
		Stage(1);
		Play.Type("wait 5", "tap PauseButton");
		// At timeScale 0 a one-second wait leaves X unchanged; ResumeButton restores 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Single(Shown("PauseWnd"));
		float x = X;
		Play.Type("wait 1");
		Assert.Equal(x, X);
		Play.Type("tap ResumeButton", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Shown("PauseWnd"));
		Assert.True(X > x);
		Play.Type("tap PauseButton", "tap RetryButton", "wait 0.1");
		// Stamina starts at 7 (7/7 after the debug reset in TitleJobsTests). Entering the stage
		// leaves 6 and RetryButton leaves 5, and the restart reads the same 5 back.
		Assert.Equal(2, Play.Log.Count(l => l == "[Scene] 01_1"));
		Assert.Equal(5, GlobalObject.GainStamina(0));
		Host.Start();
		Assert.Equal(5, GlobalObject.GainStamina(0));
		Stage(1);
		// Quitting from pause resets timeScale to 1 and opens stage select.
		Play.Type("tap PauseButton", "tap QuitButton", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(MenuControl.EMenuMode.eMenuModeStageSelect, MenuMode());
	}

	[Fact]
	public void FallOutThenRetryOrGiveUp()
	{
		Stage(1);
		// With no touch the player falls below y -8 and RetryGame shows 6 of 7 stamina, one having
		// been spent to enter.
		Until(() => Play.Find<RetryGame>() != null);
		Assert.True(player.transform.position.y < -8);
		Assert.Equal("6", Text("StaminaNowText"));
		Assert.Equal("/7", Text("StaminaMaxText"));
		// At zero stamina RetryOk opens the stamina-out window instead. The video button grants
		// RewardedAdStamina, and the next RetryOk reloads and spends one, which the restart reads
		// back as RewardedAdStamina - 1.
		GlobalObject.SetStamina(0);
		Play.Type("tap RetryOk");
		Assert.Single(Shown("StaminaOutWindow(Clone)"));
		Play.Type("tap StaminaOutVideoButton");
		Assert.Equal(GlobalObject.instance.RewardedAdStamina, GlobalObject.GainStamina(0));
		Play.Type("tap RetryOk", "wait 0.1");
		Assert.Equal(2, Play.Log.Count(l => l == "[Scene] 01_1"));
		Assert.Null(Play.Find<RetryGame>());
		Host.Start();
		Assert.Equal(GlobalObject.instance.RewardedAdStamina - 1, GlobalObject.GainStamina(0));
		Stage(1);
		Until(() => Play.Find<RetryGame>() != null);
		Play.Type("tap RetryNo", "wait 0.1");
		Assert.Equal(MenuControl.EMenuMode.eMenuModeStageSelect, MenuMode());
	}

	[Fact]
	public void ResultAddsStarsShowsRewardsInTurnAndSaves()
	{
		// With the other stages of area index 0 scored and areas 1 to 5 set to 4, clearing stage 1
		// walks through reward windows in turn: character, costume, item, present, then a message
		// window.
		for (int s = 1; s < 4; s++) GlobalObject.SetScore(0, s, 1);
		for (int a = 1; a < 6; a++) GlobalObject.gArea[a] = 4;
		GlobalObject.SetHoshiBonus(2);
		Stage(1);
		ToGoal();
		Assert.Equal("Character 2", Text("HoshikuiNameText"));
		Play.Type("tap BringHoshikuiButton");
		Assert.Equal(1, GlobalObject.GetHoshikui());
		Play.Type("tap NextButton");
		Assert.Equal("Costume Set 1", Text("CostumeNameText1"));
		Play.Type("tap ChangeCostumeButton");
		Assert.Equal(0, GlobalObject.GetCostume());
		Play.Type("tap NextButton");
		Assert.Equal(GlobalObject.instance.ItemName[5], Text("ItemNameText1"));
		Play.Type("tap NextButton", "tap PresentUrlButton");
		Assert.Contains("[OpenURL] " + GlobalObject.instance.Area6ClearPresentGetUrl, Play.Log);
		Play.Type("tap PresentNextButton");
		Assert.Equal(SystemText.instance.GetText(SystemText.ID.TEXT_009), Text("CommonMesText"));
		Play.Type("tap CommonWindowButton");
		// The bonus of 12 appears again as the taken count and, after the restart, as the saved
		// total.
		Assert.Equal("+12", Text("StarBonusNum"));
		Play.Type("wait 2.5");
		Assert.Equal("6", Text("ScoreText"));
		Assert.Equal("3", Text("TargetScoreText"));
		Assert.Equal("12", Text("HoshiTakeNumberText"));
		Assert.True(Object("AchieveAnime").GetComponent<Animator>().GetBool("Play"));
		Play.Type("tap NextButton", "wait 0.1");
		Assert.Equal(MenuControl.EMenuMode.eMenuModeStageSelect, GlobalObject.gGameScene);
		Assert.Equal(2, Play.Log.Count(l => l == "[Scene] Menu"));
		Host.Start();
		Assert.Equal(12, GlobalObject.gGetHoshiNumberTotal);
		// After the restart the stored data show the clear and the two rewards taken in the
		// windows.
		Assert.Equal(new[] { 4, 4 }, GlobalObject.gArea.Take(2));
		Assert.Equal(2, GlobalObject.gGetHoshikui[1]);
		Assert.Equal(2, GlobalObject.gGetCostumeSuit[0]);
	}

	[Fact]
	public void TheLastAreaStoresItsClearCountAndItsPresentIsGiven()
	{
		// Stage's area 10 maps to index 9: gArea[9] goes from 1 to 4 and the stage scores sit at
		// index 9, just as area 1 uses index 0.
		for (int s = 0; s < 3; s++) GlobalObject.SetScore(9, s, 1);
		for (int a = 6; a < 10; a++) GlobalObject.gArea[a] = a < 9 ? 4 : 1;
		Stage(4, area: 10);
		ToGoal();
		Assert.Equal(4, GlobalObject.gArea[9]);
		Assert.Equal(1, GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikuiSugarCoated));
		Assert.Equal(0, GlobalObject.GetFlag(MenuControl.FlagMemory.eStoryDemo13));
	}

	[Fact]
	public void RetryFromResultSpendsStaminaAndReloads()
	{
		Stage(1);
		ToGoal();
		// Retry from the result reloads the stage and leaves stamina at 5, as a retry from pause
		// does.
		Play.Type("wait 0.5", "tap RetryButton", "wait 0.1");
		Assert.Equal(2, Play.Log.Count(l => l == "[Scene] 01_1"));
		Assert.Equal(5, GlobalObject.GainStamina(0));
		Assert.Null(Play.Find<GameResult>());
	}

	[Fact]
	public void AnimationEventHelpers()
	{
		Stage(1);
		// The camera size is compared to 3 decimals and the background offset to 4; 2 seconds move
		// the offset by 0.02.
		Assert.Equal(5f, Play.Find<Camera>().orthographicSize, 3);
		Assert.Null(Play.Find<ActionCameraResize>());
		Renderer back = Play.Find<BackGroundScroll>().GetComponent<Renderer>();
		float offset = back.material.mainTextureOffset.x;
		Play.Type("wait 2");
		Assert.Equal(offset + 0.02f, back.material.mainTextureOffset.x, 4);
		ToGoal();
		GlobalObject.gSEVolume = 0.5f;
		// The played sound's volume follows gSEVolume, set to 0.5 just before.
		Play.Type("call AnimationSoundPlay.SoundPlay", "call AnimationSoundPlay.SoundPlay", "call UIParticlePlay.ParticlePlay");
		AudioSource sound = Object("AchieveAnime").GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.Equal(0.5f, sound.volume);
		Assert.True(Object("AchieveParticle").GetComponent<ParticleSystem>().isPlaying);
		Play.Find<CallAnimators>().PlayTrigger = true;
		Play.Type("wait 0.1");
		Assert.True(Object("ResultHoshikui").GetComponent<Animator>().GetBool("Play"));
		Play.Type("tap NextButton", "wait 0.1");
		// Stage select shows its first three number images in the order Shown returns them.
		Assert.Equal(new[] { "Number1", "Number2", "Number3" }, Shown("StageNumberImage").Take(3).Select(go => go.GetComponent<Image>().sprite.name));
		Play.Type("call StageStarLineColorChenge.StarLineChengeColor");
		Assert.Equal(Color.yellow, Object("StageStarLine1").GetComponent<Image>().color);
	}

	[Fact]
	public void BackKeyInAStageSavesAndQuits()
	{
		Stage(1);
		// Escape in a stage saves without asking, so a value set just before survives the restart.
		GlobalObject.gGetHoshiNumberTotal = 42;
		Play.Type("key Escape");
		Assert.True(Engine.QuitRequested);
		Assert.Contains("[Quit]", Play.Log);
		Host.Start();
		Assert.Equal(42, GlobalObject.gGetHoshiNumberTotal);
	}
}
