// The small scenes: Title (with the persistent GameData and SoundManager), the opening "OP", DebugMenu and TradeLaw.
using UnityEngine;
using UnityEngine.UI;

public static class TitleScenes
{
	// The quit prompt: button 0 quits, the other closes it.
	public static RectTransform QuitWindow;
	static AudioClip[] Bgm, Se;
	static readonly string[] OpeningPages = { "オープニング 1/4", "オープニング 2/4", "オープニング 3/4", "オープニング 4/4" };

	public static void Register()
	{
		QuitWindow = Build.NewPrefab("QuitWindow");
		Build.NewText("QuitMesText", QuitWindow, "ゲームを終了しますか？");
		Build.NewButton("QuitYesButton", QuitWindow, "はい");
		Build.NewButton("QuitNoButton", QuitWindow, "いいえ");
		Bgm = new AudioClip[3];
		Se = new AudioClip[4];
		for (int i = 0; i < 3; i++) Bgm[i] = new AudioClip { name = "BGM" + i };
		for (int i = 0; i < 4; i++) Se[i] = new AudioClip { name = "SE" + i };
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("OP", Opening);
		Engine.RegisterScene("DebugMenu", DebugMenuScene);
		Engine.RegisterScene("TradeLaw", TradeLawScene);
	}

	// Title: GameData and SoundManager live in this scene; later copies destroy themselves in Awake.
	static void Title()
	{
		GlobalObject data = Build.NewObject("GameData", null, typeof(GlobalObject)).GetComponent<GlobalObject>();
		data.CommonWindow = Build.CommonWindow;
		data.StaminaOutWindow = Build.StaminaOutWindow;
		SoundManager sound = Build.NewObject("SoundManager", null, typeof(SoundManager)).GetComponent<SoundManager>();
		sound.SEData = Se;
		for (int i = 0; i < 7; i++)
		{
			AudioSource source = Build.NewObject(i < 3 ? "BGM" + i : "SE" + (i - 3), sound.transform, typeof(AudioSource)).GetComponent<AudioSource>();
			if (i < 3) { source.clip = Bgm[i]; source.loop = true; }
		}
		RectTransform canvas = Build.NewUi("Canvas");
		TitleScene title = canvas.gameObject.AddComponent<TitleScene>();
		title.CanvasRoot = canvas;
		title.QuitWindow = QuitWindow;
		Build.FillBlanks(title, canvas);
	}

	// The opening: a tap on the page button scrolls to the next subtitle.
	static void Opening()
	{
		RectTransform canvas = Build.NewUi("Canvas");
		EventPageScroll scroll = Build.NewUi("EventPage", canvas).gameObject.AddComponent<EventPageScroll>();
		Text subtitle = Build.NewText("Subtitling", canvas);
		subtitle.gameObject.AddComponent<Animator>();
		Build.SetField(scroll, "Subtitling", subtitle);
		Build.SetField(scroll, "EventTextStr", OpeningPages);
		scroll.nextScene = "Menu";
		Button next = Build.NewButton("NextPageButton", canvas);
		next.gameObject.AddComponent<TimeIntervalButton>().StopButton = next;
		next.onClick.AddPersistent(scroll, "OnClick");
	}

	static GameObject Panel(string name, Transform parent, string button, int count)
	{
		GameObject panel = Build.NewObject(name, parent, typeof(RectTransform));
		for (int i = 0; i < count; i++) Build.NewButton(button + (button == "Flag" ? i : i + 1), panel.transform);
		return panel;
	}

	// DebugMenu: one panel per setting, its buttons in index order; the stamina/time texts on their own panel.
	static void DebugMenuScene()
	{
		RectTransform canvas = Build.NewUi("Canvas");
		DebugMenu menu = canvas.gameObject.AddComponent<DebugMenu>();
		menu.AreaSettingMenu = Panel("AreaSettingMenu", canvas, "Area", GlobalObject.gAreaNum);
		menu.StageSettingMenu = Panel("StageSettingMenu", canvas, "Stage", GlobalObject.gStageNum);
		menu.CharacterSettingMenu = Panel("CharacterSettingMenu", canvas, "Character", GlobalObject.gHoshikuiKindMax);
		menu.CostumeSettingMenu = Panel("CostumeSettingMenu", canvas, "Costume", GlobalObject.gCostumeKindMax);
		menu.CostumeSuitSettingMenu = Panel("CostumeSuitSettingMenu", canvas, "CostumeSuit", GlobalObject.gCostumeSuitKindMax);
		menu.FlagsSettingMenu = Panel("FlagsSettingMenu", canvas, "Flag", GlobalObject.gFlagNum);
		menu.TimeDaysSettingMenu = Panel("TimeDaysSettingMenu", canvas, null, 0);
		menu.AllCharacterButton = Build.NewButton("AllCharacterButton", canvas);
		menu.AllCostumeButton = Build.NewButton("AllCostumeButton", canvas);
		menu.DateTimeText = Build.NewText("DateTimeText", canvas);
		Build.FillBlanks(menu, menu.TimeDaysSettingMenu.transform);
	}

	static void TradeLawScene()
	{
		RectTransform canvas = Build.NewUi("Canvas");
		canvas.gameObject.AddComponent<TradeLaw>();
		Build.NewText("TradeLawTitle", canvas, "特定商取引法に基づく表記");
	}
}
