/*
 * Runs the Menu scene through the Play helper. Play.Menu opens it, and Play.Type replays commands
 * such as tap, call, wait, slider, key, scene and touch. Play.Log collects lines about scene
 * loads, store calls, opened URLs and shares. Assertions read what is on screen through Shown and
 * the Texts and Text helpers, together with GlobalObject statics. Reopen restarts through
 * Host.Start to check what was saved. Clock shifts are tallied in moved and undone in Dispose.
 * Tests that use the one-day debug button raise moved by Play.Day themselves, because they advance
 * a day without calling Move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Anima2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The Menu jobs, started as `dotnet run --project host` starts them.
public class MenuJobsTests : JobTests
{
	long moved;

	public override void Dispose()
	{
		// Undoes the clock shift and clears paid products before the base cleanup runs.
		GlobalObject.SetAdditionalTime(-moved);
		StoreAccount.Clear();
		base.Dispose();
	}

	void Move(long ms)
	{
		GlobalObject.SetAdditionalTime(ms);
		moved += ms;
	}

	// Quits and starts again on the same saved data.
	static void Reopen()
	{
		// Anything asserted after a Reopen must have been written by the menu itself.
		Host.Start();
	}

	static string[] Texts(string name)
	{
		// Labels whose Text component is disabled are left out.
		return Shown(name).Select(go => go.GetComponent<Text>()).Where(t => t.enabled).Select(t => t.text).ToArray();
	}

	static string Text(string name)
	{
		// Single throws unless exactly one enabled label has the name, so each use also checks
		// that it is unique.
		return Texts(name).Single();
	}

	static string Sys(SystemText.ID id)
	{
		return SystemText.instance.GetText(id);
	}

	static Animator Anim(string name)
	{
		return Shown(name).First().GetComponent<Animator>();
	}

	[Fact]
	public void AreaSelectListsTheOpenedAreas()
	{
		// All six stages of area 0 are scored, which earns exactly one all-clear mark.
		for (int s = 0; s < 6; s++) GlobalObject.SetScore(0, s, 9);
		GlobalObject.gArea[1] = GlobalObject.gArea[2] = GlobalObject.gArea[9] = 1;
		GlobalObject.SetFlag(MenuControl.FlagMemory.eStoryDemo13, 2);
		Play.Menu();
		Assert.Equal(new[] { "Area 1", "Area 3" }, Texts("AreaName"));
		Assert.Equal(new[] { "エリア 1", "エリア 3", "エリア 10" }, Texts("AreaNum"));
		Assert.Equal(new[] { "Coming soon" }, Texts("ComingSoon"));
		Assert.Single(Shown("AreaAllClearMark"));
		// With the story flag at 2, the second row starts its IN animation. About 0.6 seconds
		// later the flag is back to 0.
		Assert.True(Shown("ScollItemNode(Clone)").ElementAt(1).GetComponent<Animator>().GetBool("IN"));
		Play.Type("wait 0.6");
		Assert.Equal(0, GlobalObject.GetFlag(MenuControl.FlagMemory.eStoryDemo13));
		// The "Area 3" row opens the not-implemented window instead of a stage select.
		Play.Type("tap Area 3");
		Assert.Single(Shown("NoImplementedWindow(Clone)"));
		Play.Type("tap NoImplementedCloseButton");
		Assert.Empty(Shown("NoImplementedWindow(Clone)"));
		// A short drag that starts on a row's label is the tap on that row.
		ScrollButtonList list = Play.Find<ScrollButtonList>();
		var drag = new PointerEventData { pointerPressRaycast = new RaycastResult { gameObject = Shown("AreaName").First() } };
		list.OnBeginDrag(drag);
		// The drag starts at the default zero position, so it is 30 units long.
		drag.position = new Vector2(30, 0);
		list.OnEndDrag(drag);
		Assert.Equal("エリア1:Area 1", Text("Text"));
	}

	[Fact]
	public void StageSelectShowsStarsByScoreAndCyclesAreas()
	{
		GlobalObject.SetScore(0, 0, 3);
		GlobalObject.SetScore(0, 1, 1);
		GlobalObject.gArea[1] = 1;
		Play.Menu();
		Play.Type("tap Area 0");
		Assert.Equal("エリア1:Area 1", Text("Text"));
		// The star counts follow the scores: 3, 1, then 0 for unscored stages.
		Assert.Equal(new[] { "3", "1", "0", "0", "0", "0" }, Texts("StageStarGetStarNum"));
		Assert.Equal(new[] { 2, 1, 0 }, new[] { 1, 2, 3 }.Select(s => Anim("StageStar" + s).GetInteger("StarMode")));
		// With one other area open, ButtonObj switches to area 2 and back to area 1.
		Play.Type("tap ButtonObj");
		Assert.Equal("エリア2:Area 2", Text("Text"));
		Assert.Single(Shown("StageSelectArea2(Clone)"));
		Play.Type("tap ButtonObj");
		Assert.Equal("エリア1:Area 1", Text("Text"));
		// Declining a retry in the Retry scene returns to this stage select with its stars, not to
		// another menu screen.
		Play.Type("scene Retry", "call RetryNo.OnClick", "wait 0.1");
		Assert.Equal(new[] { "3", "1", "0", "0", "0", "0" }, Texts("StageStarGetStarNum"));
		Assert.Empty(new[] { "CharaName", "CharInfoNameText", "ProfHoshikuiNameText", "PlayingManual", "CostumeCastOffButton" }.SelectMany(Shown));
	}

	[Fact]
	public void StartingAStageSpendsStaminaOrOffersTheStaminaWindow()
	{
		Play.Menu();
		Play.Type("call MenuControl.OnClickGoStageSelect 1", "tap StageButton2", "wait 0.5");
		// Stamina is not spent before the stage scene loads about a second after the tap.
		Assert.Equal(7, GlobalObject.GainStamina(0));
		Play.Type("wait 0.6");
		Assert.Contains("[Scene] 01_2", Play.Log);
		Reopen();
		// The spend was saved when the stage scene loaded.
		Assert.Equal(6, GlobalObject.GainStamina(0));
		GlobalObject.SetStamina(0);
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoStage 1");
		Assert.Single(Shown("StaminaOutWindow(Clone)"));
		// The item button is disabled because the inventory is empty.
		Assert.False(Shown("StaminaOutItemButton").Single().GetComponent<Button>().interactable);
		Play.Type("tap StaminaOutVideoButton");
		Assert.Equal(GlobalObject.instance.RewardedAdStamina, GlobalObject.GainStamina(0));
		GlobalObject.SetStamina(0);
		Play.Type("call MenuControl.OnClickGotoStage 1", "tap StaminaOutShopButton");
		Assert.Equal(MenuControl.EMenuMode.eMenuModeShopItem, Play.Find<MenuControl>().MenuMode);
		Reopen();
		// The saved value holds the ad reward, not the zero set just before the shop.
		Assert.Equal(GlobalObject.instance.RewardedAdStamina, GlobalObject.GainStamina(0));
	}

	[Fact]
	public void StaminaRecoversOnTheGameClock()
	{
		Play.Menu();
		GlobalObject.GainStamina(-3);
		Play.Type("wait 0.1");
		Assert.Equal("4", Text("StaminaNowText"));
		Assert.Equal("/7", Text("StaminaMaxText"));
		Assert.Matches("^[0-9]:[0-5][0-9]$", Text("StaminaTimeNum"));
		// Ten minutes, one recovery step.
		Move(600000);
		Play.Type("wait 0.1");
		Assert.Equal("5", Text("StaminaNowText"));
		// The debug button advances the clock by a day itself, so only the tally is raised.
		moved += Play.Day;
		Play.Type("call MenuControl.OnClickDebugProgressADay");
		Assert.Equal("7", Text("StaminaNowText"));
		// At the maximum, the countdown shows dashes.
		Assert.Equal("--:--", Text("StaminaTimeNum"));
	}

	[Fact]
	public void CharactersArePagedIntroducedTakenAlongAndFavoured()
	{
		GlobalObject.gGetHoshikui[2] = 2;
		MenuControl menu = Play.Menu();
		Play.Type("call MenuControl.OnClickGotoCharacterMenu", "call MenuControl.OnClickGotoCharacterSelectMenu");
		Assert.Equal(8, Texts("CharaName").Length);
		// Eight characters per page, so nine characters make two pages.
		Assert.Equal(" 1/ 2", Text("MenuPageText"));
		Play.Type("call MenuControl.OnClickButtonListPageNext");
		Assert.Equal(" 2/ 2", Text("MenuPageText"));
		Assert.Equal("Character 9", Texts("CharaName")[0]);
		Play.Type("call MenuControl.OnClickButtonListPagePrevious", "call MenuControl.OnClickButtonListButton 2");
		Assert.Equal("Character 3", Text("CharInfoNameText"));
		Play.Type("call MenuControl.OnClickFavouriteHoshikui");
		// Favouring raises the owned value from 2 to 3.
		Assert.Equal(3, GlobalObject.gGetHoshikui[2]);
		Play.Type("call MenuControl.OnClickBringHoshikui", "call MainMenuCharaTouch.OnButton");
		Assert.Equal(MenuControl.EMenuMode.eMenuModeCharacterMenu, menu.MenuMode);
		Sprite head = Resources.LoadAll<Sprite>("Sprites/Character/Character003").Single(s => s.name == "head");
		Assert.Same(head, menu.MenuModel.transform.Find("Model/head").GetComponent<SpriteRenderer>().sprite);
		Assert.True(menu.MenuModel.transform.Find("Model").GetComponent<Animator>().GetBool("MoveTrigger"));
		Reopen();
		// The brought character's index and its favourite state survive the restart.
		Assert.Equal(2, GlobalObject.GetHoshikui());
		Assert.Equal(3, GlobalObject.gGetHoshikui[2]);
	}

	[Fact]
	public void OnlyOwnedCostumesAreWornAndTheChoiceIsSaved()
	{
		GlobalObject.gGetCostume[0] = 2;
		MenuControl menu = Play.Menu();
		Play.Type("call MenuControl.OnClickGotoCostumeSelectMenu");
		Assert.Equal("Costume 1", Texts("CharaName")[0]);
		Play.Type("call MenuControl.OnClickButtonListButton 1");
		// Costume 1 is not owned, so choosing it leaves the costume at -1, meaning none is worn.
		Assert.Equal(-1, GlobalObject.GetCostume());
		Play.Type("call MenuControl.OnClickButtonListButton 0", "call MenuControl.OnClickGotoCharacterMenu");
		Assert.Equal(0, GlobalObject.GetCostume());
		SpriteMeshInstance cloth = menu.MenuModel.transform.Find("Model/cloth_Costume").GetComponent<SpriteMeshInstance>();
		// The worn cloth is fully opaque and uses the costume's sprite.
		Assert.Equal(1f, cloth.color.a);
		Assert.Same(Resources.LoadAll<Sprite>("Sprites/Costume/Costume101").Single(s => s.name == "cloth_Costume"), cloth.spriteMesh.sprite);
		Reopen();
		Assert.Equal(0, GlobalObject.GetCostume());
		Play.Menu();
		Play.Type("call MenuControl.OnClickTakeOffCostume");
		Reopen();
		// Taking the costume off is saved as -1.
		Assert.Equal(-1, GlobalObject.GetCostume());
	}

	[Fact]
	public void ItemsAreUsedAfterAskingAndLeaveTheInventory()
	{
		foreach (int i in new[] { 0, 3, 4, 6, 6 }) GlobalObject.AddItem(i);
		GlobalObject.GainStamina(-2);
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoItemMenu");
		// Five adds make four rows. The two copies of item 6 share a row shown as ×2.
		Assert.Equal(new[] { "Star Candy S", "Bottle", "Ad Remover", "Cookie x2" }, Texts("ItemName"));
		Assert.Equal("×2", Texts("PanelCount")[3]);
		Play.Type("tap Item 0");
		Assert.Equal("「Star Candy S」を使用します", Text("PopupWinMessage"));
		Play.Type("tap PopupWinButtonOK");
		// Stamina was 5, and the first item raises it to 6.
		Assert.Equal(6, GlobalObject.GainStamina(0));
		Play.Type("tap Item 0", "tap PopupWinButtonOK");
		// The next first row raises the maximum to 10 and stamina from 6 to 9.
		Assert.Equal(10, GlobalObject.GainStaminaMax());
		Assert.Equal(9, GlobalObject.GainStamina(0));
		Play.Type("tap Item 0", "tap PopupWinButtonOK", "tap Item 0", "tap PopupWinButtonOK");
		Assert.Equal(1, GlobalObject.GetFlag(19));
		Assert.Equal(2, GlobalObject.GetHoshiBonusByItem());
		Play.Type("tap Item 0", "tap PopupWinButtonOK", "wait 0.5");
		// The second cookie is not used while the first is still running. The message shows and
		// one ×1 row stays.
		Assert.Equal(Sys(SystemText.ID.TEXT_057), Text("CommonMesText"));
		Assert.Equal(new[] { "×1" }, Texts("PanelCount"));
		Reopen();
		Assert.Equal(1, GlobalObject.GetItemCount());
		Assert.Equal(10, GlobalObject.GainStaminaMax());
	}

	[Fact]
	public void BuyingWithStarsGrantsTheEntryAndSaves()
	{
		GlobalObject.gGetHoshiNumberTotal = 1000;
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoCharacterShopMenu");
		Assert.Equal(new[] { "Character 9" }, Texts("Shop_Costume_Name"));
		Play.Type("tap Shop_Costume");
		// 1000 stars and a price shown as 200 remaining.
		Assert.Equal("200", Text("ShopCosPopupRemainingStarValue"));
		Play.Type("tap ShopCosPopupYesButton", "tap PopupWinButtonOK");
		Assert.Equal(2, GlobalObject.gGetHoshikui[8]);
		Assert.Equal(200, GlobalObject.gGetHoshiNumberTotal);
		Assert.Empty(Shown("ScollItemNode(Clone)"));
		// The bought character leaves the list, and a sold-out mark is shown.
		Assert.Single(Shown("ShopItemSoldOut(Clone)"));
		Play.Type("call MenuControl.OnClickGotoCostumeShopMenu", "tap Shop_Costume");
		Assert.Equal("300", Text("ShopCosPopupRemainingStarValue"));
		// With 200 stars left, the costume's Yes button is disabled.
		Assert.False(Shown("ShopCosPopupYesButton").Single().GetComponent<Button>().interactable);
		Reopen();
		Assert.Equal(2, GlobalObject.gGetHoshikui[8]);
		Assert.Equal(200, GlobalObject.gGetHoshiNumberTotal);
	}

	[Fact]
	public void ADeclinedMoneyPurchaseLeavesNoStarPurchaseBehindOnThePopup()
	{
		GlobalObject.gGetHoshiNumberTotal = 1100;
		GlobalObject.gGetHoshikui[1] = 1;
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoCharacterShopMenu", "tap Shop_Costume 0", "tap ShopCosPopupBuyButton",
			"wait 0.1", "tap CommonWindowButton", "tap Shop_Costume 1", "tap ShopCosPopupYesButton", "tap PopupWinButtonOK");
		Assert.Equal(2, GlobalObject.gGetHoshikui[8]);
		// The money purchase on the first entry was declined, so only the star purchase on the
		// second entry took effect.
		Assert.Equal(1, GlobalObject.gGetHoshikui[1]);
		Assert.Equal(300, GlobalObject.gGetHoshiNumberTotal);
		Assert.Equal(new[] { "Character 2" }, Texts("Shop_Costume_Name"));
	}

	[Fact]
	public void MoneyPurchasesGoToTheStoreAndRestoreReportsOnTheOptionMenu()
	{
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoItemShopMenu", "tap Shop 0", "tap PerchaseWinButtonBUY", "wait 0.1");
		// The store call goes out, but nothing is paid, so no item is granted.
		Assert.StartsWith("hk_jpn_starcandy_001_", GlobalObject.gPurchaseID);
		Assert.Contains("[Store] purchase " + GlobalObject.gPurchaseID, Play.Log);
		Assert.Equal(Sys(SystemText.ID.TEXT_055), Text("CommonMesText"));
		Assert.Equal(0, GlobalObject.GetItemCount());
		// A result window left open by a switch to another screen does not keep the next one from showing.
		foreach (string screen in new[] { "OnClickGotoPlayerProfileMenu", "OnClickGotoNewsInformation" })
		{
			Play.Type("call MenuControl." + screen, "call MenuControl.OnClickGotoItemShopMenu", "tap Shop 0", "tap PerchaseWinButtonBUY", "wait 0.1");
			Assert.Equal(Sys(SystemText.ID.TEXT_055), Text("CommonMesText"));
		}
		Play.Type("tap CommonWindowButton", "call MenuControl.OnClickGotoCharacterShopMenu", "tap Shop_Costume");
		// Tapping the entry already set gPurchaseID, so it can be marked paid before Buy.
		StoreAccount.MarkPaid(GlobalObject.gPurchaseID);
		Play.Type("tap ShopCosPopupBuyButton", "wait 0.1");
		// The success message names the bought character.
		Assert.Equal(string.Format(Sys(SystemText.ID.TEXT_053), "Character 9"), Text("CommonMesText"));
		Assert.Equal(2, GlobalObject.gGetHoshikui[8]);
		StoreAccount.MarkPaid("hk_jpn_costume_006_app");
		Play.Type("call MenuControl.OnClickGotoRestorePerchasing", "tap RestoreWndYesButton", "wait 0.1");
		// Restore ends on the option menu with its report message and grants the paid suit.
		Assert.Equal(MenuControl.EMenuMode.eMenuModeOptionMenu, Play.Find<MenuControl>().MenuMode);
		Assert.Equal(Sys(SystemText.ID.TEXT_052), Text("CommonMesText"));
		Assert.Equal(2, GlobalObject.gGetCostumeSuit[5]);
		Reopen();
		Assert.Equal(2, GlobalObject.gGetHoshikui[8]);
		Assert.Equal(2, GlobalObject.gGetCostumeSuit[5]);
	}

	[Fact]
	public void OptionsSaveSettingsAndOpenTheirPanels()
	{
		GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikuiPlayFatigues, 1);
		GlobalObject.SetFlag(MenuControl.FlagMemory.eClear1st4AriaAnd12, 2);
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoSoundSettingsMenu", "slider VolumeBGMSetting 0.25", "slider VolumeSESetting 0.5",
			"call MenuControl.OnClickReturnPrevious", "call MenuControl.GoNoticeSettings", "slider PushNoticeSlider1 1",
			"slider PushNoticeSlider3 1", "tap PushNoticeSaveButton");
		// Flag 18 holds 5 after sliders 1 and 3 are set and saved.
		Assert.Equal(5, GlobalObject.GetFlag(18));
		Play.Type("call MenuControl.OnClickGotoPlayerProfileMenu");
		Assert.Equal(new[] { "Character 1", "なし", "1/10", "0/60", "1/9", "0/12", "0" }, new[] { "ProfHoshikuiNameText", "ProfCostumeNameText",
			"ProfReleaseAreaText", "ProfNormalClearText", "ProfHoshikuNumberText", "ProfCostumeNumberText", "ProfPlayingCountText" }.Select(Text));
		Play.Type("call MenuControl.OnClickGotoInstructionPlaying", "call MenuControl.OnClickGotoPageInstructionPlaying 1",
			"call MenuControl.OnClickButtonListPagePrevious");
		// Previous from the first page wraps to the last of eight.
		Assert.Equal("8/8", Text("PlayingMenuPageText"));
		Assert.Equal("あそびかた 8", Text("PlayingManual"));
		foreach (string panel in new[] { "CreditsViewer:CreditMenu", "NewsInformation:NewsMenu", "UpdateInformation:UpdateInformation" })
		{
			// Each entry gives the button method suffix before ':' and the panel prefab after it.
			Play.Type("call MenuControl.OnClickGoto" + panel.Split(':')[0]);
			Assert.Single(Shown(panel.Split(':')[1] + "(Clone)"));
		}
		Play.Type("call MenuControl.OnCLickGotoTradeLaw");
		Assert.Single(Shown("TradeLawMenu(Clone)"));
		Play.Type("call MenuControl.OnClickGotoPresentMenu");
		// Only the first present page and the review entry are shown before the review is done.
		Assert.Equal(new[] { "PresentPage01", "ReviewPresent05" }, new[] { 1, 2, 3, 4, 5 }.Select(i => "PresentPage0" + i).Append("ReviewPresent05").Where(n => Shown(n).Any()));
		Play.Type("tap ReviewButton");
		// The review button opens the Android review URL and unlocks the fifth page.
		Assert.Contains("[OpenURL] " + GlobalObject.instance.ReviewUrlAndroid, Play.Log);
		Assert.Single(Shown("PresentPage05"));
		Reopen();
		Assert.Equal(0.25f, GlobalObject.gBGMVolume);
		Assert.Equal(0.5f, GlobalObject.gSEVolume);
		Assert.Equal(5, GlobalObject.GetFlag(18));
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoOPViewer", "wait 0.6");
		// Watching the opening sets flag 0 to 2, and four pages later the menu is back on options.
		Assert.Equal(2, GlobalObject.GetFlag(0));
		for (int i = 0; i < 4; i++) Play.Type("tap NextPageButton", "wait 2");
		Assert.Equal(MenuControl.EMenuMode.eMenuModeOptionMenu, Play.Find<MenuControl>().MenuMode);
	}

	[Fact]
	public void ShareFromTheProfileSendsAScreenshot()
	{
		Play.Menu();
		Play.Type("call MenuControl.OnClickGotoPlayerProfileMenu", "call MenuControl.OnClickShare", "wait 0.5");
		string file = Path.Combine(Application.persistentDataPath, "screenshot.png");
		// The screenshot file is written before sharing, and the share line carries its path.
		Assert.True(new FileInfo(file).Length > 0);
		Assert.Contains(Play.Log, l => l.StartsWith("[Share] " + Sys(SystemText.ID.TEXT_062)) && l.EndsWith(file));
	}

	[Fact]
	public void DailyBonusIsGrantedOncePerDayAndTheStreakRestartsAfterAGap()
	{
		Play.Menu();
		GlobalObject.SetFlag((int)GlobalObject.eFLAG.eFLAG_DAILY_BONUS_DAY, 0);
		Play.Type("wait 4.5");
		// The daily bonus window shows about 4.5 seconds after the menu opens and grants 10 stars.
		Assert.StartsWith("通算デイリーボーナス1日目", Text("DailyBonus_Text_Day"));
		Assert.Equal(10, GlobalObject.gGetHoshiNumberTotal);
		Play.Type("tap CloseButton", "wait 1");
		Assert.Empty(Shown("DailyBonus(Clone)"));
		moved += Play.Day;
		Play.Type("call MenuControl.OnClickDebugProgressADay");
		Assert.StartsWith("通算デイリーボーナス2日目", Text("DailyBonus_Text_Day"));
		// The second consecutive day adds 20 stars and one item.
		Assert.Equal(30, GlobalObject.gGetHoshiNumberTotal);
		Assert.Equal(1, GlobalObject.GetItemCount());
		Move(2 * Play.Day);
		Play.Type("tap CloseButton", "wait 0.1");
		// After a two-day gap, closing the window brings up a new bonus back at day one.
		Assert.StartsWith("通算デイリーボーナス1日目", Text("DailyBonus_Text_Day"));
		Reopen();
		// The new day-one bonus of 10 stars was saved.
		Assert.Equal(40, GlobalObject.gGetHoshiNumberTotal);
		Assert.Equal(1, GlobalObject.GetFlag((int)GlobalObject.eFLAG.eFLAG_DAILY_BONUS_TOTAL));
	}

	[Fact]
	public void HeaderShowsTheCookieTheBonusBalloonAndTheStaminaPanel()
	{
		Play.Menu();
		RectTransform panel = (RectTransform)Shown("StaminaTimePanel").Single().transform;
		Play.Type("wait 4");
		// The stamina panel is in at x = 0. A touch slides it out by its own width.
		Assert.Equal(0, panel.anchoredPosition.x, 1);
		Play.Type("touch", "wait 1");
		Assert.Equal(panel.sizeDelta.x, panel.anchoredPosition.x, 0);
		GlobalObject.SetHoshiBonusByItem(2);
		GlobalObject.SetHoshiBonus(3);
		Play.Type("wait 0.1");
		Assert.Equal("星×2", Text("CookieText"));
		// Allows for a few seconds of real time since the 30-minute cookie began.
		Assert.Matches("^(30:00|29:5[0-9])$", Text("CookieTime"));
		Assert.True(Anim("Cookie").GetBool("In"));
		Assert.Equal("星×3", Text("CharacterOnMenuWrapBalloonEffectName"));
		Assert.True(Anim("CharacterOnMenuWrapBalloon").GetBool("In"));
	}

	[Fact]
	public void FirstTimeWindowsShowOnceAndCloseWindowAdvancesTheirFlags()
	{
		// With false, the first-time windows appear, which the other tests do not meet.
		Play.Menu(false);
		Assert.Single(Shown("TutorialVersionInformation(Clone)"));
		Play.Type("tap CloseButton");
		Assert.Single(Shown("TutorialAreaSelection(Clone)"));
		Play.Type("tap CloseButton", "call MenuControl.OnClickGoStageSelect 1");
		Assert.Single(Shown("TutorialStageSelection1(Clone)"));
		Play.Type("tap CloseButton");
		// Closing the first stage-selection window sets flag 6 to 2.
		Assert.Equal(2, GlobalObject.GetFlag(6));
		Assert.Single(Shown("TutorialStageSelection2(Clone)"));
		GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikui, 1);
		GlobalObject.SetFlag(MenuControl.FlagMemory.eGetCostume, 1);
		Play.Type("call CloseWindow.OnClickCloseWindow", "wait 3");
		Assert.Single(Shown("TutorialFirstGetHoshikui(Clone)"));
		// The first-get windows show one at a time, the costume one after the character one
		// closes.
		Assert.Empty(Shown("TutorialFirstGetCostume(Clone)"));
		Play.Type("tap CloseButton", "wait 0.1");
		Assert.Single(Shown("TutorialFirstGetCostume(Clone)"));
		Play.Type("tap CloseButton", "call MenuControl.OnClickGoStageSelect 1", "wait 3");
		// After all of them are seen, none shows again.
		Assert.Empty(Shown("CloseButton"));
		GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_FirstStageClear, 1);
		GlobalObject.SetFlag(MenuControl.FlagMemory.eFirstBoosClear, 1);
		Play.Type("call MenuControl.OnClickGoStageSelect 1", "wait 3");
		// Clearing the first stage and the first boss brings a message and then the
		// after-area-clear window.
		Assert.Equal(Sys(SystemText.ID.TEXT_058), Text("CommonMesText"));
		Play.Type("tap CommonWindowButton", "wait 3");
		Assert.Single(Shown("TutorialFirstAfterAreaClear(Clone)"));
	}

	[Fact]
	public void BackReturnsEachScreenToItsParent()
	{
		GlobalObject.AddItem(0);
		MenuControl menu = Play.Menu();
		// Each pair is a screen method and the mode that Back must return to from it.
		string[][] steps = {
			new[] { "OnClickGoStageSelect 1", "AreaSelect" }, new[] { "OnClickGotoItemMenu", "AreaSelect" },
			new[] { "OnClickGotoShopMenu", "AreaSelect" }, new[] { "OnClickGotoCharacterSelectMenu", "CharacterMenu" },
			new[] { "OnClickGotoCostumeSelectMenu", "CharacterMenu" }, new[] { "OnClickGotoJewelShopMenu", "ShopMenu" },
			new[] { "OnClickGotoPlayerProfileMenu", "OptionMenu" }, new[] { "GoProfileCloseUp", "PlayerProfile" },
			new[] { "OnClickGotoRestorePerchasing", "OptionMenu" }, new[] { "OnClickGotoOptionMenu", "AreaSelect" } };
		foreach (string[] step in steps)
		{
			Play.Type("call MenuControl." + step[0], "call MenuControl.OnClickReturnPrevious");
			Assert.Equal("eMenuMode" + step[1], menu.MenuMode.ToString());
			// Back to area select must also hide the item and shop panels.
			Assert.False(step[1] == "AreaSelect" && (menu.ItemMenu.activeSelf || menu.ShopMenu.activeSelf));
		}
		Play.Type("call MenuControl.OnClickReturnPrevious", "wait 0.1");
		// Back from area select loads the Title scene.
		Assert.Equal("[Scene] Title", Play.Log.Last(l => l.StartsWith("[Scene]")));
	}

	[Fact]
	public void BackKeyOpensTheQuitWindow()
	{
		Play.Menu();
		Play.Type("key Escape", "tap QuitNoButton");
		Assert.Empty(Shown("QuitWindow(Clone)"));
		// No closes the quit window without quitting.
		Assert.False(Engine.QuitRequested);
		GlobalObject.gGetHoshiNumberTotal = 5;
		Play.Type("key Escape", "tap QuitYesButton");
		Assert.True(Engine.QuitRequested);
		Reopen();
		// Stars set just before Yes are saved by the quit.
		Assert.Equal(5, GlobalObject.gGetHoshiNumberTotal);
	}
}
