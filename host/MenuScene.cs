// The Menu scene: MenuControl with its panels, windows, list rows and stage-select layouts, the menu character, and
// the header widgets (daily bonus, cookie, bonus balloon, stamina panel); plus the character/costume sprite sheets.
using Anima2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register runs on every host setup, but the prefabs are built on the first call only and kept in
/// the static fields below. Menu then builds a fresh scene on each load and hands it those same
/// prefabs.
/// </summary>
public static class MenuScene
{
	// The sprite parts of a character model: its own parts, then the costume slots (CharacterOnMenu, Player).
	public static readonly string[] CharacterParts = { "head", "face", "body", "armL", "armR", "legL", "legR", "tail" };
	/// <summary>
	/// Sprites(CostumeParts) and Model both follow this order, so the sheets' sprites and the
	/// model's child objects carry the same names.
	/// </summary>
	public static readonly string[] CostumeParts = { "cloth_Costume", "clothL_Costume", "clothR_Costume", "neck_Costume",
		"hold_Costume_L", "hold_Costume_R", "shoesL_Costume", "shoesR_Costume", "mant_Costume", "waist_Costume", "hut_Costume",
		"fullFace_Costume", "ribbon_Costume", "holdL_Costume", "holdR_Costume" };

	/// <summary>
	/// Prefabs built once by Register and shared by every load of Menu. The scene keeps only
	/// references to them.
	/// </summary>
	static RectTransform row, rowSoon, credit, news, tradeLaw, pushNotice, present, restore, soldOut, loading, updateInfo,
		noImplemented, dailyBonus;
	/// <summary>
	/// Holds one stage-select layout per area. Index i holds area i + 1.
	/// </summary>
	static RectTransform[] stageAreas;
	/// <summary>
	/// TutorialNames and TutorialTexts are read at the same index, so the two arrays must stay the
	/// same length and order. Menu also reads the built windows by fixed index (0 to 9) in this
	/// order.
	/// </summary>
	static readonly string[] TutorialNames = { "TutorialAreaSelection", "TutorialFirstItem", "TutorialFirstShop",
		"TutorialStageSelection1", "TutorialStageSelection2", "TutorialFirstGetHoshikui", "TutorialFirstGetCostume",
		"TutorialFirstAfterAreaClear", "TutorialVersionInformation", "TutorialReviewGame" };
	static readonly string[] TutorialTexts = { "エリアを選んでステージに挑戦しよう", "アイテムをタップすると使えるよ",
		"ショップでは星やお金で買い物ができるよ", "ステージを選んでスタート！", "クリアしたステージは何度でも遊べるよ",
		"新しいキャラクターが仲間になったよ", "新しいコスチュームを手に入れたよ", "次のエリアへ進もう", "バージョンアップ情報",
		"ゲームを気に入ったらレビューしてね" };
	static RectTransform[] tutorials;

	/// <summary>
	/// The sprites and the scene builder are registered on every call. Only the prefab building
	/// below is skipped after the first call.
	/// </summary>
	public static void Register()
	{
		RegisterSprites();
		Engine.RegisterScene("Menu", Menu);
		// A non-null row means an earlier call already built every prefab, so returning keeps a
		// single copy of each.
		if (row != null) return;
		row = Row("ScollItemNode", false);
		rowSoon = Row("ScollItemNoAreaNode", true);
		// One layout per area below GlobalObject.ReleaseArea. With ReleaseArea of 4, the array
		// holds StageSelectArea1 to StageSelectArea3.
		stageAreas = new RectTransform[GlobalObject.ReleaseArea - 1];
		for (int i = 0; i < stageAreas.Length; i++) stageAreas[i] = StageArea(i + 1);
		credit = Sheet("CreditMenu", "CreditText", "クレジット");
		news = Sheet("NewsMenu", "NewsText", "おしらせはありません");
		tradeLaw = Sheet("TradeLawMenu", "TradeLawText", "特定商取引法に基づく表記");
		updateInfo = Sheet("UpdateInformation", "UpdateInformationText", "バージョンアップ情報");
		soldOut = Sheet("ShopItemSoldOut", "SoldOutText", "SOLD OUT");
		loading = Build.NewPrefab("LoadingIcon");
		Build.NewImage("LoadingImage", loading);
		noImplemented = Sheet("NoImplementedWindow", "NoImplementedText", "近日公開！");
		Build.NewButton("NoImplementedCloseButton", noImplemented, "OK");
		pushNotice = Sheet("PushNoticeMenu", "PushNoticeText", "通知設定");
		Build.NewButton("PushNoticeSaveButton", pushNotice, "保存");
		// Builds three sliders, PushNoticeSlider1 to PushNoticeSlider3.
		for (int i = 1; i <= 3; i++) Build.NewSlider("PushNoticeSlider" + i, pushNotice);
		present = Build.NewPrefab("ClearPresentMenu");
		// Builds five pages, PresentPage01 to PresentPage05, each holding a Text named
		// "PresentText". The "0" prefix is literal, so the two-digit names hold only while i stays
		// below 10.
		for (int i = 1; i <= 5; i++) Build.NewText("PresentText", Build.NewUi("PresentPage0" + i, present), "待ち受け画像 " + i);
		// The review button sits under its own ReviewPresent05 object, a sibling of PresentPage05
		// rather than a child of it.
		Build.NewButton("ReviewButton", Build.NewUi("ReviewPresent05", present), "レビューを書く");
		restore = Sheet("RestorePerchasingMenu", "RestoreWndText", "購入したアイテムを復元しますか？");
		Build.NewButton("RestoreWndYesButton", restore, "はい");
		Build.NewButton("RestoreWndNoButton", restore, "いいえ");
		tutorials = new RectTransform[TutorialNames.Length];
		// CloseWindow.func is 1 for TutorialStageSelection1 and 0 for every other tutorial window.
		for (int i = 0; i < tutorials.Length; i++) tutorials[i] = Window(TutorialNames[i], TutorialNames[i] == "TutorialStageSelection1" ? 1 : 0, TutorialTexts[i]);
		// With no message, DailyBonus has no "DailyBonusText" child. It gets only the four listed
		// texts, and its CloseWindow.func is 5.
		dailyBonus = Window("DailyBonus", 5, null, "DailyBonus_Text_Day", "DailyBonus_Text_Hoshi", "DailyBonus_Text_Stamina", "DailyBonus_Text_PowerUp");
	}

	// Blank sheets named after the renderers, for every character and costume in GlobalObject's tables (read off a
	// bare component: no GameData exists yet when the host registers).
	public static void RegisterSprites()
	{
		// IDs are padded to three digits, so id 7 registers "Sprites/Character/Character007".
		// Every character sheet gets the same part names.
		GlobalObject tables = new GlobalObject();
		foreach (int id in tables.HoshikuiResID) Engine.RegisterResources(string.Format("Sprites/Character/Character{0:D3}", id), Sprites(CharacterParts));
		foreach (int id in tables.CostumeResID) Engine.RegisterResources(string.Format("Sprites/Costume/Costume{0:D3}", id), Sprites(CostumeParts));
	}

	/// <summary>
	/// Returns one blank sprite per name, in the same order as the names, typed as
	/// UnityEngine.Object.
	/// </summary>
	static Object[] Sprites(string[] names)
	{
		Object[] s = new Object[names.Length];
		for (int i = 0; i < names.Length; i++) s[i] = Build.NewSprite(names[i]);
		return s;
	}

	/// <summary>
	/// Builds a prefab with a single Text child called text that shows content.
	/// </summary>
	static RectTransform Sheet(string name, string text, string content)
	{
		RectTransform p = Build.NewPrefab(name);
		Build.NewText(text, p, content);
		return p;
	}

	// A window that CloseWindow (func) closes through its close button.
	static RectTransform Window(string name, int func, string message, params string[] texts)
	{
		// With a message, the text child is named after the window plus "Text", so
		// "TutorialFirstItem" gets "TutorialFirstItemText". Without a message, the window holds
		// only the extra texts.
		RectTransform w = message != null ? Sheet(name, name + "Text", message) : Build.NewPrefab(name);
		foreach (string t in texts) Build.NewText(t, w);
		CloseWindow close = w.gameObject.AddComponent<CloseWindow>();
		close.func = func;
		// The close button is bound to OnClickCloseWindow on this same window's CloseWindow, the
		// one whose func was just set.
		Build.NewButton("CloseButton", w, "閉じる").onClick.AddPersistent(close, "OnClickCloseWindow");
		return w;
	}

	// The list row of every list: one section (a button) per use, the code activates one.
	static RectTransform Row(string name, bool soon)
	{
		// Builds one prefab, Row(name, soon), for both the normal row and the coming-soon row. The
		// soon flag changes only the area text and whether a panel counter exists.
		RectTransform r = Build.NewPrefab(name);
		// Gives the row prefab the "ScrollPanel" tag.
		r.gameObject.tag = "ScrollPanel";
		r.gameObject.AddComponent<Animator>();
		RectTransform wrap = Build.NewUi("wrap", r);
		// The Event section holds only a button and its EventName text.
		Build.NewText("EventName", Build.NewButton("Event", wrap).transform);
		Transform s = Build.NewButton("Area", wrap).transform;
		Build.NewText("AreaNum", s);
		// A soon row shows "Coming soon" in a ComingSoon text. A normal row has an empty AreaName
		// text in that place instead.
		Build.NewText(soon ? "ComingSoon" : "AreaName", s, soon ? "Coming soon" : "");
		Build.NewImage("AreaImage", s);
		s = Build.NewButton("Item", wrap).transform;
		Build.NewImage("ItemImage", s);
		Build.NewText("ItemName", s);
		Build.NewText("Commentary", s);
		s = Build.NewButton("Shop", wrap).transform;
		Build.NewImage("ShopItemImage", s);
		Build.NewImage("JewelMark", s);
		foreach (string t in new[] { "ShopItemName", "ShopItemCommentary", "Money", "Jewel" }) Build.NewText(t, s);
		s = Build.NewButton("Shop_Costume", wrap).transform;
		Build.NewImage("Shop_Costume_Image", s);
		foreach (string t in new[] { "Shop_Costume_Name", "Shop_Costume_Star", "Shop_Costume_or", "Shop_Costume_Money", "Shop_Costume_Jewel" }) Build.NewText(t, s);
		// Only normal rows get a PanelCount text, which sits inside a PanelCountBG image.
		if (!soon) Build.NewText("PanelCount", Build.NewImage("PanelCountBG", wrap).transform);
		Build.NewImage("frame", wrap);
		// The all-clear mark starts hidden.
		Build.NewImage("AreaAllClearMark", wrap).gameObject.SetActive(false);
		return r;
	}

	// An area's stage-select layout: per stage a star (Animator, round marker, button, score, number), lines between.
	static RectTransform StageArea(int area)
	{
		// Every layout carries the "StageStars" tag.
		RectTransform r = Build.NewPrefab("StageSelectArea" + area);
		r.gameObject.tag = "StageStars";
		// Holds one star per stage. The lines array is one shorter, because each line joins two
		// neighbouring stars: five stages give four lines.
		RectTransform[] stars = new RectTransform[GlobalObject.gStageNum];
		RectTransform[] lines = new RectTransform[stars.Length - 1];
		for (int s = 0; s < stars.Length; s++)
		{
			stars[s] = Build.NewUi("StageStar" + (s + 1), r);
			stars[s].gameObject.AddComponent<Animator>();
			Build.NewUi("StageStarRound", stars[s]).gameObject.AddComponent<Animator>();
			Build.NewButton("StageButton" + (s + 1), stars[s]);
			Build.NewText("StageStarGetStarNum", stars[s]);
			StageStarNumber number = stars[s].gameObject.AddComponent<StageStarNumber>();
			// Star numbers start at 1, while the array index starts at 0.
			number.Number = s + 1;
			number.NormalNumber = Build.NewText("StageNumber", stars[s]);
			number.PerfectNumber = Build.NewImage("StageNumberImage", stars[s]).gameObject.AddComponent<NumToImage>();
			// Each star's NumToImage gets ten blank sprites, Number0 to Number9.
			number.PerfectNumber.NumberImages = Build.NewSprites("Number", 10);
			// Line s is stored at index s - 1 and named StageStarLine s. With s = 2,
			// StageStarLine2 goes to lines[1].
			if (s > 0) lines[s - 1] = (RectTransform)Build.NewImage("StageStarLine" + s, r).transform;
		}
		// StageStarLine receives the stars and lines built above, and is white by default.
		StageStarLine line = r.gameObject.AddComponent<StageStarLine>();
		line.targetStars = stars;
		line.LineImages = lines;
		line.LineColor = Color.white;
		// The recolour component points only at this layout's StageStarLine and uses yellow.
		StageStarLineColorChenge recolour = r.gameObject.AddComponent<StageStarLineColorChenge>();
		recolour.chengeObj = new[] { line };
		recolour.chengeColor = Color.yellow;
		return r;
	}

	/// <summary>
	/// Creates a UI object and sets it active or inactive at once. Most content panels are passed
	/// false so they start hidden.
	/// </summary>
	static GameObject Go(string name, Transform parent, bool active = true)
	{
		GameObject go = Build.NewUi(name, parent).gameObject;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Shorthand for NewText with empty text.
	/// </summary>
	static Text T(string name, Transform parent) { return Build.NewText(name, parent); }

	/// <summary>
	/// Shorthand for NewButton. A null label gives no Text child, while "" gives an empty one.
	/// </summary>
	static Button B(string name, Transform parent, string label = null) { return Build.NewButton(name, parent, label); }

	// The menu character: a "Model" with its Animator and the sprite parts named as the sheets' sprites.
	static GameObject Model(string name, Transform parent)
	{
		// The outer object carries the components, and its child "Model" carries the Animator and
		// the parts. MainMenuCharaTouch later finds that Animator through the child's name
		// "Model".
		GameObject m = Go(name, parent);
		Transform model = Go("Model", m.transform).transform;
		model.gameObject.AddComponent<Animator>();
		foreach (string p in CharacterParts) Build.NewObject(p, model, typeof(SpriteRenderer));
		// Each costume slot uses a SpriteMeshInstance whose SpriteMesh is named after the slot.
		foreach (string p in CostumeParts) Build.NewObject(p, model, typeof(SpriteMeshInstance)).GetComponent<SpriteMeshInstance>().spriteMesh = new SpriteMesh { name = p };
		// CharacterOnMenu is added last, once the Model child and all its parts already exist.
		m.AddComponent<CharacterOnMenu>();
		return m;
	}

	/// <summary>
	/// Builds a fresh Menu scene on each load, attaching the prefabs that Register built once.
	/// </summary>
	static void Menu()
	{
		Build.NewObject("SystemText", null, typeof(SystemText));
		RectTransform canvas = Build.NewUi("Canvas");
		MenuControl mc = canvas.gameObject.AddComponent<MenuControl>();
		mc.CanvasRoot = canvas;
		mc.MainMenu = Go("MainMenu", canvas);
		Transform main = mc.MainMenu.transform;

		mc.Header = Go("Header", main);
		Transform header = mc.Header.transform;
		mc.HoshiTakeNumberText = T("HoshiTakeNumberText", header);
		mc.StaminaNowText = T("StaminaNowText", header);
		mc.StaminaMaxText = T("StaminaMaxText", header);
		mc.JewelObj = Go("JewelObj", header);
		mc.JewelText = T("JewelText", mc.JewelObj.transform);
		StaminaTime staminaTime = Go("StaminaTime", header).AddComponent<StaminaTime>();
		staminaTime.MoveRect = Build.NewUi("StaminaTimePanel", staminaTime.transform);
		// Sets the stamina time panel's size to 240 by 60.
		staminaTime.MoveRect.sizeDelta = new Vector2(240, 60);
		Build.NewText("StaminaTimeNum", staminaTime.MoveRect);
		CookieControl cookie = Go("CookieControl", header).AddComponent<CookieControl>();
		cookie.Cookie = Go("Cookie", cookie.transform);
		cookie.Cookie.AddComponent<Animator>();
		T("CookieText", cookie.Cookie.transform);
		T("CookieTime", cookie.Cookie.transform);

		mc.MenuTitle = Go("MenuTitle", main).AddComponent<MainTitle>();
		mc.MenuTitle.NormalObj = Go("NormalObj", mc.MenuTitle.transform);
		T("Text", mc.MenuTitle.NormalObj.transform);
		// The "" label still creates a Text child, which is simply empty.
		mc.MenuTitle.ButtonObj = B("ButtonObj", mc.MenuTitle.transform, "").gameObject;
		mc.AreaButton = B("AreaButton", main);
		mc.CharaButton = B("CharaButton", main);
		mc.ItemButton = B("ItemButton", main);
		mc.OptionButton = B("OptionButton", main);
		mc.ShopButton = B("ShopButton", main);
		mc.BackArrow = B("BackArrow", main).gameObject;
		mc.BackArrow2 = B("BackArrow2", main).gameObject;
		mc.NextArrow = B("NextArrow", main).gameObject;
		mc.ShareButton = B("ShareButton", main).gameObject;
		mc.CostumeCastOffButton = B("CostumeCastOffButton", main);
		mc.CostumeCastOffButton.gameObject.SetActive(false);
		// rightArea starts inactive.
		mc.rightArea = Go("rightArea", main, false);
		mc.MenuModel = Model("MenuModel", main);
		// The touch handler drives the menu model's own Animator, found through the child named
		// "Model".
		mc.MenuModel.AddComponent<MainMenuCharaTouch>().anim = mc.MenuModel.transform.Find("Model").GetComponent<Animator>();
		BonusDisplayControl bonus = mc.MenuModel.AddComponent<BonusDisplayControl>();
		// The bonus balloon is a child of MenuModel, so it shows and hides with the menu model.
		bonus.BonusDisp = Go("CharacterOnMenuWrapBalloon", mc.MenuModel.transform);
		bonus.BonusDisp.AddComponent<Animator>();
		T("CharacterOnMenuWrapBalloonEffectName", bonus.BonusDisp.transform);
		T("CharacterOnMenuWrapBalloonEffectCount", bonus.BonusDisp.transform);
		// A second, separate model built for costume selection.
		mc.SelectCostumeModel = Model("SelectCostumeModel", main);

		mc.Contents = Go("Contents", main);
		Transform contents = mc.Contents.transform;
		mc.AreaSelect = Go("AreaSelect", contents);
		mc.AreaSelect.AddComponent<ScrollButtonList>();
		mc.StageSelect = Go("StageSelect", contents, false);
		mc.CharacterMenu = Go("CharacterMenu", contents);
		mc.ItemMenu = Go("ItemMenu", contents);
		mc.ShopMenu = Go("ShopMenu", contents);
		mc.ShopMenuEn = Go("ShopMenuEn", contents, false);
		mc.MenuContentRoot = Build.NewUi("MenuContentRoot", contents);
		mc.MenuContent = Build.NewUi("MenuContent", contents);
		mc.ScrollButtonXPower = 40;

		// Active at load (Start collects its Images); under the costume model, which every screen but the lists hides.
		mc.ButtonListMenu = Go("ButtonListMenu", mc.SelectCostumeModel.transform);
		// Builds eight slots, Slot0 to Slot7. Each holds a wrap image containing CharaImg,
		// MyFavaridStar and a CharaName text.
		for (int i = 0; i < 8; i++)
		{
			Transform slot = Build.NewUi("Slot" + i, mc.ButtonListMenu.transform);
			Transform wrap = Build.NewImage("wrap", slot).transform;
			Build.NewImage("CharaImg", wrap);
			Build.NewImage("MyFavaridStar", wrap);
			T("CharaName", wrap);
		}
		mc.MenuPageText = T("MenuPageText", mc.ButtonListMenu.transform);

		mc.CharaIntroMenu = Go("CharaIntroMenu", contents, false);
		Transform intro = mc.CharaIntroMenu.transform;
		foreach (string n in new[] { "BackGround", "Dummy_Chara", "Chara", "CharaSelectInfoStar" }) Build.NewImage(n, intro);
		mc.CharInfoPageText = T("CharInfoPageText", intro);
		mc.CharInfoNameText = T("CharInfoNameText", intro);
		mc.CharInfoDescText = T("CharInfoDescText", intro);
		mc.CharaIntroMenuButton = Go("CharaIntroMenuButton", intro);

		mc.OptionMenu = Go("OptionMenu", contents);
		OtherTopWnd wnd = mc.OptionMenu.AddComponent<OtherTopWnd>();
		wnd.ChengeObj = new GameObject[4];
		// Builds four OptionWnd images but only three OptionWndImg sprites.
		for (int i = 0; i < 4; i++) wnd.ChengeObj[i] = Build.NewImage("OptionWnd" + i, mc.OptionMenu.transform).gameObject;
		wnd.WndImg = Build.NewSprites("OptionWndImg", 3);
		// The button is stored through its RectTransform, fetched with GetComponent.
		mc.RestorePerchasingButton = B("RestorePerchasingButton", mc.OptionMenu.transform).GetComponent<RectTransform>();
		mc.PresentMenuButton = B("PresentMenuButton", mc.OptionMenu.transform).GetComponent<RectTransform>();
		mc.PresentMenuButton.gameObject.SetActive(false);

		mc.ProfileMenu = Go("ProfileMenu", contents, false);
		Transform prof = mc.ProfileMenu.transform;
		mc.ProfHoshikuiNameText = T("ProfHoshikuiNameText", prof);
		mc.ProfCostumeNameText = T("ProfCostumeNameText", prof);
		mc.ProfReleaseAreaText = T("ProfReleaseAreaText", prof);
		mc.ProfNormalClearText = T("ProfNormalClearText", prof);
		mc.ProfPerfectClearText = T("ProfPerfectClearText", prof);
		mc.ProfHoshikuNumberText = T("ProfHoshikuNumberText", prof);
		mc.ProfCostumeNumberText = T("ProfCostumeNumberText", prof);
		mc.ProfPlayingCountText = T("ProfPlayingCountText", prof);
		mc.ProfileCloseUpMenu = Go("ProfileCloseUpMenu", contents, false);

		mc.PlayingMenu = Go("PlayingMenu", contents, false);
		mc.PlayingMenuPage = Go("PlayingMenuPage", mc.PlayingMenu.transform, false);
		mc.PlayingMenuPageText = T("PlayingMenuPageText", mc.PlayingMenuPage.transform);
		mc.PlayingManual = new GameObject[18];
		// Builds eighteen manual pages, all named "PlayingManual" and all inactive. The array is
		// filled inside the parentheses before SetActive runs on the stored object.
		for (int i = 0; i < 18; i++) (mc.PlayingManual[i] = Build.NewText("PlayingManual", mc.PlayingMenu.transform, "あそびかた " + i).gameObject).SetActive(false);

		mc.SoundSettingMenu = Go("SoundSettingMenu", contents, false);
		mc.VolumeBGMSetting = Build.NewSlider("VolumeBGMSetting", mc.SoundSettingMenu.transform);
		// Both volume sliders call MenuControl methods when their value changes.
		mc.VolumeBGMSetting.onValueChanged.AddPersistent(mc, "OnChangeSliderBGMVolume");
		mc.VolumeSESetting = Build.NewSlider("VolumeSESetting", mc.SoundSettingMenu.transform);
		mc.VolumeSESetting.onValueChanged.AddPersistent(mc, "OnChangeSliderSEVolume");
		mc.NotificationMenu = Go("NotificationMenu", contents, false);

		mc.PopupWindowMenu = Go("PopupWindowMenu", canvas, false);
		mc.PopupWinMessage = T("PopupWinMessage", mc.PopupWindowMenu.transform);
		mc.PopupWinButtonOK = B("PopupWinButtonOK", mc.PopupWindowMenu.transform, "OK");
		mc.PopupWinButtonCANCEL = B("PopupWinButtonCANCEL", mc.PopupWindowMenu.transform, "CANCEL");
		mc.PurchaseWindowMenu = Go("PurchaseWindowMenu", canvas, false);
		mc.PerchaseWinMessage = T("PerchaseWinMessage", mc.PurchaseWindowMenu.transform);
		// The buy button is bound to GlobalObject.instance as it stands when the scene is built.
		B("PerchaseWinButtonBUY", mc.PurchaseWindowMenu.transform, "購入").onClick.AddPersistent(GlobalObject.instance, "PurchaseProduct");
		mc.PerchaseWinButtonCANCEL = B("PerchaseWinButtonCANCEL", mc.PurchaseWindowMenu.transform, "CANCEL");
		mc.PurchaseCostumeWindowMenu = Go("PurchaseCostumeWindowMenu", canvas, false);
		Transform pop = mc.PurchaseCostumeWindowMenu.transform;
		ShopCosPopup cos = mc.PurchaseCostumeWindowMenu.AddComponent<ShopCosPopup>();
		Build.NewImage("ShopCosPopupProductImg", pop);
		T("ShopCosPopupProductText", pop);
		cos.HaveStar = T("ShopCosPopupHaveStarValue", pop);
		cos.PayStar = T("ShopCosPopupNecessaryStarValue", pop);
		cos.SubtotalStar = T("ShopCosPopupRemainingStarValue", pop);
		T("ShopCosPopupMoney", pop);
		mc.shopCostumeSuitFooter = Go("shopCostumeSuitFooter", pop);
		Button yes = B("ShopCosPopupYesButton", pop, "はい");
		cos.ButtonAnim = yes.gameObject.AddComponent<Animator>();
		B("ShopCosPopupNoButton", pop, "いいえ");
		Button buy = B("ShopCosPopupBuyButton", pop, "購入");
		// The costume window's buy button uses the same PurchaseProduct target as the plain
		// purchase window.
		buy.onClick.AddPersistent(GlobalObject.instance, "PurchaseProduct");
		mc.PurchaseCostumeBuyButton = buy.gameObject;
		mc.PurchaseCostumeBuyButtonEn = B("ShopCosPopupBuyButton_en", pop, "ジュエルで購入").gameObject;

		// The fields from here on point at prefabs shared with every other load of Menu. Only the
		// restore menu below is copied into the scene.
		mc.ScollItemNode = row;
		mc.ScollItemNoAreaNode = rowSoon;
		mc.StageSelectArea = stageAreas;
		mc.CreditMenu = credit;
		mc.NewsMenu = news;
		mc.TradeLawMenu = tradeLaw;
		mc.PushNoticeMenu = pushNotice;
		mc.ClearPresentMenu = present;
		mc.UpdateInformation = updateInfo;
		mc.ShopItemSoldOut = soldOut;
		mc.LoadingIcon = loading;
		mc.NoImplementedWindow = noImplemented;
		mc.CommonWindow = Build.CommonWindow;
		mc.StaminaOutWindow = Build.StaminaOutWindow;
		mc.QuitWindow = TitleScenes.QuitWindow;
		// The restore button calls GameData, a scene object: bound on this scene's copy of the prefab.
		mc.RestorePerchasingMenu = (RectTransform)Object.Instantiate(restore);
		// Keeps the copy under the prefab's own name, so a lookup by that name still finds it.
		mc.RestorePerchasingMenu.name = restore.name;
		// Places the copy under an inactive "Prefabs" holder, so it is not shown at load.
		mc.RestorePerchasingMenu.SetParent(Go("Prefabs", canvas, false).transform, false);
		// Only the copy's Yes button is bound to RestorePurchase. The No button gets no listener
		// here.
		mc.RestorePerchasingMenu.Find("RestoreWndYesButton").GetComponent<Button>().onClick.AddPersistent(GlobalObject.instance, "RestorePurchase");
		// These indexes follow the order of TutorialNames.
		mc.TutorialAreaSelection = tutorials[0];
		mc.TutorialFirstItem = tutorials[1];
		mc.TutorialFirstShop = tutorials[2];
		mc.TutorialStageSelection1 = tutorials[3];
		mc.TutorialStageSelection2 = tutorials[4];
		mc.TutorialFirstGetHoshikui = tutorials[5];
		mc.TutorialFirstGetCostume = tutorials[6];
		mc.TutorialFirstAfterAreaClear = tutorials[7];
		mc.TutorialVersionInformation = tutorials[8];
		mc.TutorialReviewGame = tutorials[9];
		// Builds gAreaNum + 1 icons, AreaSelectIcon0 to AreaSelectIcon(gAreaNum).
		mc.AreaSelectIcon = Build.NewSprites("AreaSelectIcon", GlobalObject.gAreaNum + 1);
		mc.CharaSelectIcon = Build.NewSprites("CharaSelectIcon", GlobalObject.gHoshikuiKindMax);
		mc.CostumeSelectIcon = Build.NewSprites("CostumeSelectIcon", GlobalObject.gCostumeKindMax);
		mc.CostumeSuitSelectIcon = Build.NewSprites("CostumeSuitSelectIcon", GlobalObject.gCostumeSuitKindMax);
		// The item icon count is read from GlobalObject.instance, unlike the constants used above.
		mc.ItemSelectIcon = Build.NewSprites("ItemSelectIcon", GlobalObject.instance.ItemIDMax);
		// Blanks for fields no code shows go in StageSelect, which every Go* hides.
		Build.FillBlanks(mc, mc.StageSelect.transform);

		// DailyBonusControl lives on its own RectTransform object under the canvas and is given
		// the shared DailyBonus prefab.
		DailyBonusControl dailyControl = Build.NewObject("DailyBonusControl", canvas, typeof(RectTransform)).AddComponent<DailyBonusControl>();
		dailyControl.CanvasRoot = canvas;
		dailyControl.DailyBonus = dailyBonus;
	}
}
