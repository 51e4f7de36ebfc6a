// The stage side: one plain course for "Game" and every stage "AA_S", the additive Result and Retry scenes, the
// Resources prefabs GameCanvas and fallEffect, and the physics layer ColliderMap.
using Anima2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register adds the layer, the scene builders and the stage prefabs. Stage, Result and Retry then
/// build their scenes on each load.
/// </summary>
public static class StageScenes
{
	/// <summary>
	/// ColliderMap is physics layer index 8, registered under the name "ColliderMap".
	/// </summary>
	public const int ColliderMap = 8;
	/// <summary>
	/// Built once. A non-null admob marks the prefabs as already built.
	/// </summary>
	static GameObject admob, groundJump, floatJump, hoshiLose, clear6Window;
	static RectTransform[] tutorials;

	public static void Register()
	{
		Engine.RegisterLayer("ColliderMap", ColliderMap);
		Engine.RegisterScene("Game", Stage);
		for (int a = 1; a <= GlobalObject.gAreaNum; a++)
			for (int s = 1; s <= GlobalObject.gStageNum; s++) Engine.RegisterScene(string.Format("{0,2:D2}_{1,1}", a, s), Stage);
		Engine.RegisterScene("Result", Result);
		Engine.RegisterScene("Retry", Retry);
		if (admob != null) return;
		// The GameCanvas prefab is reached through Resources at "Prefabs/GameCanvas" rather than
		// through a field.
		RectTransform canvas = Build.NewPrefab("GameCanvas");
		Build.NewButton("PauseButton", canvas);
		Build.NewSlider("HoshiSlider", canvas);
		Build.NewText("Num", canvas, "0");
		RectTransform pause = Build.NewUi("PauseWnd", canvas);
		Build.NewText("PauseText", pause, "ポーズ");
		// Each entry is name:label, split at the colon.
		foreach (string b in new[] { "ResumeButton:つづける", "RetryButton:リトライ", "QuitButton:やめる" }) Build.NewButton(b.Split(':')[0], pause, b.Split(':')[1]);
		Engine.RegisterResource("Prefabs/GameCanvas", canvas.gameObject);
		Engine.RegisterResource("Prefabs/fallEffect", Engine.NewPrefab("fallEffect", typeof(ParticleSystem)));
		admob = Build.NewPrefab("AdMob").gameObject;
		Build.NewImage("AdBanner", admob.transform);
		groundJump = Engine.NewPrefab("GroundJumpEffect", typeof(ParticleSystem));
		floatJump = Engine.NewPrefab("FloatJumpEffect", typeof(ParticleSystem));
		hoshiLose = Engine.NewPrefab("HoshiLoseEffect", typeof(SpriteRenderer), typeof(Rigidbody2D));
		string[] tutorialTexts = { "画面をタッチするとジャンプ！星を集めてゴールをめざそう", "星にふれるともう一度ジャンプできるよ", "チュートリアル３" };
		tutorials = new RectTransform[3];
		for (int i = 0; i < 3; i++)
		{
			tutorials[i] = Build.NewPrefab("Tutorial" + (i + 1));
			Build.NewText("TutorialText", tutorials[i], tutorialTexts[i]);
			CloseWindow close = tutorials[i].gameObject.AddComponent<CloseWindow>();
			// The stage tutorials use CloseWindow.func 2, 3 and 4. The menu uses 0, 1 and 5.
			close.func = i + 2;
			Build.NewButton("TutorialCloseButton", tutorials[i], "とじる").onClick.AddPersistent(close, "OnClickCloseWindow");
		}
		RectTransform present = Build.NewPrefab("Clear6PresentWindow");
		Build.NewText("WallPaperPresentText", present, "エリア１～６クリアーおめでとう！\n待ち受け画像をプレゼント！");
		Build.NewImage("WallPaperPresentImg", present);
		Build.NewButton("PresentUrlButton", present, "受け取る");
		Build.NewButton("PresentNextButton", present, "つぎへ");
		clear6Window = present.gameObject;
	}

	/// <summary>
	/// Places the box's centre at (x, y) with size w by h. A null tag becomes "Untagged".
	/// </summary>
	static GameObject Box(string name, string tag, float x, float y, float w, float h, bool trigger, params System.Type[] parts)
	{
		GameObject go = Build.NewObject(name, null, parts);
		go.transform.position = new Vector3(x, y, 0);
		go.tag = tag ?? "Untagged";
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return go;
	}

	// Solid ground on ColliderMap, from x0 to x1 with its top at y.
	static GameObject Ground(string name, float x0, float x1, float top, float depth = 1f)
	{
		// Converts edges to a centre. GroundUpper (-30 to 54, top 4, depth 1) becomes a box
		// centred at (12, 3.5), 84 wide and 1 high.
		GameObject go = Box(name, "Ground", (x0 + x1) / 2, top - depth / 2, x1 - x0, depth, false);
		go.layer = ColliderMap;
		return go;
	}

	// The course: upper ledge (stars, treasure box, rising-floor triggers, a stumble block a jump hits), a drop past
	// SignBoardL, back to SignBoardR, water, warp, balance floor, a pit to jump, the goal; without taps it ends in the pit.
	static void Stage()
	{
		Build.NewObject("SystemText", null, typeof(SystemText));
		GameObject po = Build.NewObject("Player", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Player));
		po.tag = "Player";
		// Collider radius and offset are both 0.69, so the circle's bottom sits at y = 4, on top
		// of GroundUpper.
		po.transform.position = new Vector3(0, 4, 0);
		po.GetComponent<Rigidbody2D>().gravityScale = 5;
		CircleCollider2D body = po.GetComponent<CircleCollider2D>();
		body.radius = 0.69f;
		body.offset = new Vector2(0, 0.69f);
		// Adds six AudioSources to the player.
		for (int i = 0; i < 6; i++) po.AddComponent<AudioSource>();
		Build.NewObject("JumpEffect", po.transform, typeof(ParticleSystem));
		Transform model = Build.NewObject("Model", po.transform, typeof(Animator)).transform;
		model.localScale = new Vector3(0.342187f, 0.342187f, 1);
		foreach (string part in MenuScene.CharacterParts) Build.NewObject(part, model, typeof(SpriteRenderer));
		foreach (string part in MenuScene.CostumeParts)
		{
			// Unlike the menu model, only hut_Costume uses a SpriteMeshInstance here. Its
			// SpriteMesh is left unnamed.
			if (part != "hut_Costume") Build.NewObject(part, model, typeof(SpriteRenderer));
			else Build.NewObject(part, model, typeof(SpriteMeshInstance)).GetComponent<SpriteMeshInstance>().spriteMesh = new SpriteMesh();
		}
		RectTransform ui = Build.NewUi("StageCanvas");
		Player player = po.GetComponent<Player>();
		player.Tutorial1 = tutorials[0];
		player.Tutorial2 = tutorials[1];
		player.Tutorial3 = tutorials[2];
		player.GroundJumpEffect = groundJump;
		player.FloatJumpEffect = floatJump;
		player.hoshiLoseEffect = hoshiLose;
		player.AdMob = admob;
		// Runs after the prefab fields are set, so only the player fields still empty get blanks
		// under StageCanvas.
		Build.FillBlanks(player, ui);

		GameObject view = Build.NewObject("BackGround", null, typeof(SpriteRenderer), typeof(BackGroundScroll));
		view.GetComponent<BackGroundScroll>().speed = new Vector2(1, 0);
		GameObject cam = Build.NewObject("Main Camera", null, typeof(Camera), typeof(CameraControl), typeof(ActionCameraResize));
		// The camera starts at (5, 5, -10).
		cam.transform.position = new Vector3(5, 5, -10);
		CameraControl control = cam.GetComponent<CameraControl>();
		control.view = view;
		control.ground = Build.NewObject("GroundView", null, typeof(SpriteRenderer));

		GameObject start = Build.NewObject("StageStart", ui, typeof(RectTransform), typeof(Animator), typeof(StageStart));
		Build.NewText("Text", start.transform);
		Build.NewText("StartEffectTargetNum", Build.NewImage("StartEffectTarget", start.transform).transform);
		Build.NewText("StartEffectHighNum", Build.NewImage("StartEffectHigh", start.transform).transform);
		Build.NewObject("GoalEnd", ui, typeof(RectTransform), typeof(Animator), typeof(GoalEnd));

		// GroundLower (34 to 84) lies under the end of GroundUpper (up to 54). The gap from 84 to
		// 86 is the pit, and GoalWall spans y 0 to 5 at x 140 to 141.
		Ground("GroundUpper", -30, 54, 4);
		Ground("GroundLower", 34, 84, 0);
		Ground("GroundGoal", 86, 144, 0);
		Ground("GoalWall", 140, 141, 5, 5);
		// BottomLine is centred at x = 60 and 260 wide, so it spans x -70 to 190 at y = -8.
		Box("BottomLine", "BottomLine", 60, -8, 260, 1, false);
		// Places three stars at x = 4, 6 and 8, just above the ledge top of 4.
		for (int i = 0; i < 3; i++) Box("Hoshi", "Hoshi", 4 + 2 * i, 4.7f, 0.6f, 0.6f, true, typeof(SpriteRenderer));
		// The Stumble trigger sits at y = 6.5, above the ledge, so only a jump reaches it.
		Box("StumbleBlock", "Stumble", 44, 6.5f, 1, 1, true, typeof(SpriteRenderer));
		TreasureBox chest = Box("TreasureBox", "TreasureBox", 12, 4.5f, 1, 1, false, typeof(Animator), typeof(TreasureBox)).GetComponent<TreasureBox>();
		chest.Stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			chest.Stars[i] = Build.NewObject("TreasureStar", chest.transform, typeof(SpriteRenderer));
			// The three treasure stars sit at local x -1, 0 and 1, one unit above the box.
			chest.Stars[i].transform.localPosition = new Vector3(i - 1, 1, 0);
		}
		chest.EndParticles = new[] { Build.NewObject("TreasureParticle", chest.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
		chest.ChengeColor = Color.yellow;
		UpperFloorSpawn spawn = Build.NewObject("UpperFloorSpawn", null, typeof(UpperFloorSpawn)).GetComponent<UpperFloorSpawn>();
		spawn.transform.position = new Vector3(-50, 0, 0);
		// The floor is built at world (0, -0.25), and SetParent keeps that world position, so its
		// local position under the spawn at x = -50 becomes (50, -0.25).
		for (int i = 0; i < 3; i++) Ground("UpperFloor", -1, 1, 0, 0.5f).transform.SetParent(spawn.transform, true);
		// The enter trigger at x = 16 and the exit trigger at x = 22 both point at the same spawn.
		Box("UpperFloorSpawnEnter", null, 16, 5, 1, 2, true, typeof(UpperFloorSpawnEnter)).GetComponent<UpperFloorSpawnEnter>().sendSpawns = new[] { spawn };
		Box("UpperFloorSpawnExit", null, 22, 5, 1, 2, true, typeof(UpperFloorSpawnExit)).GetComponent<UpperFloorSpawnExit>().sendSpawns = new[] { spawn };
		// SignBoardL stands at x = 56, just past the ledge's end at 54. SignBoardR stands at x =
		// 44.5, on the lower ground.
		Box("SignBoardL", "SignBoardL", 56, 2.6f, 2, 2, true, typeof(SpriteRenderer));
		Box("SignBoardR", "SignBoardR", 44.5f, 0.75f, 1, 1.5f, true, typeof(SpriteRenderer));
		// The water trigger spans x 64 to 70 and y 0 to 2.5.
		Box("Water", null, 67, 1.25f, 6, 2.5f, true, typeof(SpriteRenderer), typeof(WaterObject));
		WarpObject warp = Box("WarpObject", null, 74, 1, 1, 2, true, typeof(WarpObject)).GetComponent<WarpObject>();
		// The warp trigger at x = 74 targets (74, 8), with isStopAfter set.
		warp.target = new Vector3(74, 8, 0);
		warp.isStopAfter = true;
		Build.NewObject("WarpRock", warp.transform, typeof(SpriteRenderer));
		// BalanceFloor spans x 77 to 79 and is 0.4 thick with its top at 3.4. balanceVec has z =
		// 15.
		Ground("BalanceFloor", 77, 79, 3.4f, 0.4f).AddComponent<balanceFloor>().balanceVec = new Vector3(0, 0, 15);
		Build.NewObject("UpMoveObject", null, typeof(SpriteRenderer), typeof(upMoveObject)).transform.position = new Vector3(10, 2, 0);
		// GoalPoint is a solid, non-trigger box at x = 94, covering y 0 to 3.
		Box("GoalPoint", "GoalPoint", 94, 1.5f, 1, 3, false, typeof(SpriteRenderer));
	}

	/// <summary>
	/// Every window's NextButton calls OnClickGotoAreaSelect on the scene's GameResult.
	/// </summary>
	static GameObject Window(string name, Transform parent, GameResult result, params string[] texts)
	{
		GameObject w = Build.NewUi(name, parent).gameObject;
		foreach (string t in texts) Build.NewText(t, w.transform);
		Build.NewButton("NextButton", w.transform, "OK").onClick.AddPersistent(result, "OnClickGotoAreaSelect");
		return w;
	}

	static Text Txt(GameObject window, string name)
	{
		// Find searches direct children only, so each text must have been built straight under the
		// window.
		return window.transform.Find(name).GetComponent<Text>();
	}

	// Result: the header (total stars, bonus, stamina), the result window with its gauge, and one window per reward.
	static void Result()
	{
		Build.NewObject("SystemText", null, typeof(SystemText));
		RectTransform canvas = Build.NewUi("ResultCanvas");
		// GameResult gets two AudioSources on its own object.
		GameResult r = Build.NewObject("GameResult", canvas, typeof(GameResult), typeof(AudioSource), typeof(AudioSource)).GetComponent<GameResult>();
		r.CanvasRoot = canvas;
		r.CommonWindow = Build.CommonWindow;
		r.StaminaOutWindow = Build.StaminaOutWindow;
		r.Clear6PresentWindow = clear6Window;
		r.Header = Build.NewUi("Header", canvas).gameObject;
		r.HoshiTakeNumberText = Build.NewText("HoshiTakeNumberText", r.Header.transform);
		Build.NewText("StarBonusNum", r.Header.transform);
		r.StaminaNowText = Build.NewText("StaminaNowText", r.Header.transform);
		r.StaminaMaxText = Build.NewText("StaminaMaxText", r.Header.transform);
		r.Footer = Build.NewUi("Footer", canvas).gameObject;
		r.Hoshikui = Build.NewObject("ResultHoshikui", canvas, typeof(RectTransform), typeof(Animator));

		r.ResultWindow = Window("ResultWindow", canvas, r, "ResultTitleText");
		r.ResultTitleText = Txt(r.ResultWindow, "ResultTitleText");
		Build.NewButton("RetryButton", r.ResultWindow.transform, "リトライ").onClick.AddPersistent(r, "OnClickRetry");
		Build.NewButton("ShareButton", r.ResultWindow.transform, "シェア").onClick.AddPersistent(r, "OnClickShare");
		ResultAnimation gauge = Build.NewUi("ResultGauge", r.ResultWindow.transform).gameObject.AddComponent<ResultAnimation>();
		GameObject achieve = Build.NewObject("AchieveAnime", gauge.transform, typeof(RectTransform), typeof(Animator), typeof(AudioSource),
			typeof(AnimationSoundPlay), typeof(UIParticlePlay), typeof(CallAnimators));
		achieve.GetComponent<AudioSource>().clip = new AudioClip { name = "AchieveSE" };
		achieve.GetComponent<AnimationSoundPlay>().playSound = achieve.GetComponent<AudioSource>();
		achieve.GetComponent<UIParticlePlay>().par = Build.NewObject("AchieveParticle", achieve.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		CallAnimators call = achieve.GetComponent<CallAnimators>();
		call.animators = new[] { r.Hoshikui.GetComponent<Animator>() };
		// A single CallData entry with CallName "Play", paired with the Hoshikui animator.
		call.callData = new[] { new CallAnimators.CallData { CallName = "Play" } };
		// The gauge's private fields are set by name, so these strings must match
		// ResultAnimation's field names.
		Build.SetField(gauge, "scoreSlider", Build.NewSlider("ScoreSlider", gauge.transform));
		Build.SetField(gauge, "AchieveAnime", achieve.GetComponent<Animator>());
		Build.SetField(gauge, "ScoreText", Build.NewText("ScoreText", gauge.transform));
		Build.SetField(gauge, "TargetScoreText", Build.NewText("TargetScoreText", gauge.transform));
		Build.SetField(gauge, "HighScoreText", Build.NewText("HighScoreText", gauge.transform));
		AudioSource gaugeUp = gauge.gameObject.AddComponent<AudioSource>();
		gaugeUp.clip = new AudioClip { name = "GaugeUpSE" };
		Build.SetField(gauge, "gaugeUpSound", gaugeUp);
		r.resultAnimation = gauge;

		r.HoshikuiGetWindow = Window("HoshikuiGetWindow", canvas, r, "HoshikuiNameText", "HoshikuiDescText", "HoshikuiArrivalReasonText");
		Build.NewImage("ResultCharacterGetSec", r.HoshikuiGetWindow.transform);
		r.HoshikuiIcon = Build.NewImage("HoshikuiIcon", r.HoshikuiGetWindow.transform);
		r.HoshikuiNameText = Txt(r.HoshikuiGetWindow, "HoshikuiNameText");
		r.HoshikuiDescText = Txt(r.HoshikuiGetWindow, "HoshikuiDescText");
		r.HoshikuiArrivalReasonText = Txt(r.HoshikuiGetWindow, "HoshikuiArrivalReasonText");
		Build.NewButton("BringHoshikuiButton", r.HoshikuiGetWindow.transform, "つれていく").onClick.AddPersistent(r, "OnClickBringHoshikui");
		r.CostumeGetWindow = Window("CostumeGetWindow", canvas, r, "CostumeNameText1");
		r.CostumeIcon1 = Build.NewImage("CostumeIcon1", r.CostumeGetWindow.transform);
		r.CostumeNameText1 = Txt(r.CostumeGetWindow, "CostumeNameText1");
		Build.NewButton("ChangeCostumeButton", r.CostumeGetWindow.transform, "きがえる").onClick.AddPersistent(r, "OnClickChangeCostume");
		Build.NewButton("RetakeCostumeButton", r.CostumeGetWindow.transform, "もどす").onClick.AddPersistent(r, "OnClickRetakeCostume");
		r.CostumeCanPurchaseWindow = Window("CostumeCanPurchaseWindow", canvas, r, "CostumeNameText2");
		r.CostumeIcon2 = Build.NewImage("CostumeIcon2", r.CostumeCanPurchaseWindow.transform);
		r.CostumeNameText2 = Txt(r.CostumeCanPurchaseWindow, "CostumeNameText2");
		r.ItemGetWindow = Window("ItemGetWindow", canvas, r, "ItemNameText1");
		r.ItemNameText1 = Txt(r.ItemGetWindow, "ItemNameText1");
		r.HoshiGetWindow = Window("HoshiGetWindow", canvas, r, "ResultStarGet_Name", "ResultStarGet_Text", "ResultStarGet_bonusTextSec", "ResultStarGet_bonusTextValue");
		r.JewelGetWindow = Window("JewelGetWindow", canvas, r);
		r.CharaSelectIcon = Build.NewSprites("CharaSelectIcon", GlobalObject.gHoshikuiKindMax);
		r.CostumeSelectIcon = Build.NewSprites("CostumeSelectIcon", GlobalObject.gCostumeKindMax);
		r.CostumeSuitSelectIcon = Build.NewSprites("CostumeSuitSelectIcon", GlobalObject.gCostumeSuitKindMax);
		// Runs last, so it fills only the GameResult fields left empty, placing the blanks under
		// Header.
		Build.FillBlanks(r, r.Header.transform);
	}

	// Retry: stamina now/max, retry and give-up buttons.
	static void Retry()
	{
		Build.NewObject("SystemText", null, typeof(SystemText));
		RectTransform canvas = Build.NewUi("RetryCanvas");
		// The Retry scene holds only this window, without the header or footer the Result scene
		// builds.
		RetryGame game = Build.NewUi("RetryWindow", canvas).gameObject.AddComponent<RetryGame>();
		Build.NewText("RetryText", game.transform, "もう一度挑戦する？");
		game.StaminaNowText = Build.NewText("StaminaNowText", game.transform);
		game.StaminaMaxText = Build.NewText("StaminaMaxText", game.transform);
		Button ok = Build.NewButton("RetryOk", game.transform, "リトライ");
		// RetryOk is given the shared windows and the canvas, and is then bound to its own
		// button's click.
		RetryOk retry = ok.gameObject.AddComponent<RetryOk>();
		retry.CommonWindow = Build.CommonWindow;
		retry.StaminaOutWindow = Build.StaminaOutWindow;
		retry.CanvasRoot = canvas;
		ok.onClick.AddPersistent(retry, "OnClick");
		Button no = Build.NewButton("RetryNo", game.transform, "やめる");
		// RetryNo is added to the No button and bound to that button's click.
		no.onClick.AddPersistent(no.gameObject.AddComponent<RetryNo>(), "OnClick");
	}
}
