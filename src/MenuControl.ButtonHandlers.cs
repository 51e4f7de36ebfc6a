/*
 * Button and slider handlers for the main menu, spread across the partial MenuControl class. Most
 * handlers play a sound effect, set MenuMode, switch which panels and buttons are shown, and often
 * persist progress through GlobalObject.SaveGameData. The stage-select handler builds the area's
 * stage prefab, wires a button per stage, and drives each star's Animator from saved scores and a
 * packed settlement flag. The paging handlers branch on MenuMode, so the same arrow buttons
 * scroll, turn pages or cycle characters depending on the screen. Starting a stage checks stamina,
 * then a coroutine waits and loads a scene whose name is built from the selected area and stage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public partial class MenuControl : MonoBehaviour {

	/// <summary>
	/// Shows the restore-purchases screen: every other sub-menu is hidden and only
	/// RestorePerchasingMenuInst is activated. The same panel reset is repeated in GoPresentMenu.
	/// </summary>
	public void GoRestorePerchasing(){
		MenuMode = EMenuMode.eMenuModeRestorePerchasing;

		MainMenu.SetActive(true);
		Header.SetActive(true);
		Contents.SetActive(true);
		rightArea.SetActive(false);

		ButtonListMenu.SetActive(false);
		CharaIntroMenu.SetActive(false);
		AreaSelect.SetActive(false);
		StageSelect.SetActive(false);
		CharacterMenu.SetActive(false);
		ItemMenu.SetActive(false);
		shopMenuObj.SetActive(false);
		OptionMenu.SetActive(false);
		ProfileMenu.SetActive(false);
		PlayingMenu.SetActive(false);
		SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(true);
		// An open common window is destroyed, and IsCommonWindow is cleared so the rest of the
		// menu no longer treats one as open.
		if (CommonWindowInst != null) {
			IsCommonWindow = false;
			Destroy (CommonWindowInst.gameObject);
		}

		MenuModel.SetActive (true);
		SelectCostumeModel.SetActive (false);

		AreaButton.interactable = true;
		CharaButton.interactable = true;
		// The item button is only usable while GetItemCount() is above zero.
		if (GlobalObject.GetItemCount() > 0) {
			ItemButton.interactable = true;
		} else {
			ItemButton.interactable = false;
		}
		OptionButton.interactable = true;
		ShopButton.interactable = true;
		CostumeCastOffButton.gameObject.SetActive(false);

		ShopItemSoldOutInst.gameObject.SetActive (false);

		ShareButton.SetActive (false);
		BackArrow.SetActive (false);
		BackArrow2.SetActive (false);
		NextArrow.SetActive (false);

		MenuTitle.SetText (SystemText.instance.GetText (SystemText.ID.TEXT_032));
		MenuTitle.ActiveNormal ();
	}

	/// <summary>
	/// Shows the present screen with the same panel reset as the restore screen, then shows or
	/// hides each present page according to saved flags.
	/// </summary>
	public void GoPresentMenu(){
		MenuMode = EMenuMode.eMenuModeClearPresentMenu;

		MainMenu.SetActive(true);
		Header.SetActive(true);
		Contents.SetActive(true);
		rightArea.SetActive(false);

		ButtonListMenu.SetActive(false);
		CharaIntroMenu.SetActive(false);
		AreaSelect.SetActive(false);
		StageSelect.SetActive(false);
		CharacterMenu.SetActive(false);
		ItemMenu.SetActive(false);
		shopMenuObj.SetActive(false);
		OptionMenu.SetActive(false);
		ProfileMenu.SetActive(false);
		PlayingMenu.SetActive(false);
		SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(true);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		if (CommonWindowInst != null) {
			IsCommonWindow = false;
			Destroy (CommonWindowInst.gameObject);
		}

		MenuModel.SetActive (true);
		SelectCostumeModel.SetActive (false);

		AreaButton.interactable = true;
		CharaButton.interactable = true;
		if (GlobalObject.GetItemCount() > 0) {
			ItemButton.interactable = true;
		} else {
			ItemButton.interactable = false;
		}
		OptionButton.interactable = true;
		ShopButton.interactable = true;
		CostumeCastOffButton.gameObject.SetActive(false);

		ShopItemSoldOutInst.gameObject.SetActive (false);

		ShareButton.SetActive (false);
		BackArrow.SetActive (false);
		BackArrow2.SetActive (false);
		NextArrow.SetActive (false);
		MenuTitle.SetText (SystemText.instance.GetText (SystemText.ID.TEXT_033));
		MenuTitle.ActiveNormal ();

		// Pages are found by object name among all RectTransforms under the present menu. Pages 01
		// to 04 each appear once their own flag is above zero.
		RectTransform[] r = ClearPresentMenuInst.GetComponentsInChildren<RectTransform> ();
		foreach (RectTransform rt in r) {
			if (rt.name == "PresentPage01") {
				if (GlobalObject.GetFlag (FlagMemory.eGetHoshikuiPlayFatigues) > 0) {
					rt.gameObject.SetActive (true);
				} else {
					rt.gameObject.SetActive (false);
				}
			}
			if (rt.name == "PresentPage02") {
				if (GlobalObject.GetFlag (FlagMemory.eGetHoshikuiPlayThanks) > 0) {
					rt.gameObject.SetActive (true);
				} else {
					rt.gameObject.SetActive (false);
				}
			}
			if (rt.name == "PresentPage03") {
				if (GlobalObject.GetFlag (FlagMemory.eGetHoshikuiSugarCoated) > 0) {
					rt.gameObject.SetActive (true);
				} else {
					rt.gameObject.SetActive (false);
				}
			}
			if (rt.name == "PresentPage04") {
				if (GlobalObject.GetFlag (FlagMemory.eGetHoshikuiChocolate) > 0) {
					rt.gameObject.SetActive (true);
				} else {
					rt.gameObject.SetActive (false);
				}
			}
			// PresentPage05 appears only when the flag is 3. Its transform is kept so
			// OnClickGoReviewSight can reveal it without searching again.
			if (rt.name == "PresentPage05") {
				PresentReviewButton = rt;
				if (GlobalObject.GetFlag (FlagMemory.eClear1st4AriaAnd12) == 3) {
					rt.gameObject.SetActive (true);
				} else {
					rt.gameObject.SetActive (false);
				}
			}
			if (rt.name == "ReviewPresent05") {
				GameReviewButton = rt;
				// At flag value 2 the review button is shown instead of page 05, so the two are
				// never visible at the same time.
				if (GlobalObject.GetFlag (FlagMemory.eClear1st4AriaAnd12) == 2) {
					rt.gameObject.SetActive(true);
					Button b = rt.GetComponentInChildren<Button>();
					// Clearing listeners first keeps repeated visits from stacking several review
					// handlers on one button.
					b.onClick.RemoveAllListeners();
					b.onClick.AddListener(() => {
						OnClickGoReviewSight();
					});
				}else{
					rt.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Sets the flag to 3, so later visits to the present screen show page 05 and hide the review
	/// button, then opens the Android review URL. It swaps the two objects right away. This relies
	/// on GoPresentMenu having stored PresentReviewButton and GameReviewButton first.
	/// </summary>
	public void OnClickGoReviewSight(){
		GlobalObject.SetFlag (FlagMemory.eClear1st4AriaAnd12, 3);
		Application.OpenURL (GlobalObject.instance.ReviewUrlAndroid);
		PresentReviewButton.gameObject.SetActive (true);
		Button b = GameReviewButton.GetComponentInChildren<Button>();
		b.onClick.RemoveAllListeners();
		GameReviewButton.gameObject.SetActive(false);
	}

	public void OnClickGoAreaSelect(){
		SoundManager.instance.PlaySE(0);
		GlobalObject.gReturnTitle = false;
		GoAreaSelect ();
	}
	/// <summary>
	/// Rebuilds the stage list for a 1-based area number, which is why arrays below are indexed
	/// with area - 1. The area is stored in both selectArea and gSelectedArea, and StartGame later
	/// reads selectArea.
	/// </summary>
	public void OnClickGoStageSelect(int area){
		Debug.Log(area.ToString());
		selectArea = area;
		GlobalObject.gSelectedArea = area;
		SoundManager.instance.PlaySE(0);
		MenuMode = EMenuMode.eMenuModeStageSelect;
		GlobalObject.gReturnTitle = false;

		MainMenu.SetActive(true);
		Header.SetActive(true);
		Contents.SetActive(true);
		AreaSelect.SetActive(false);
		StageSelect.SetActive(false);
		CharacterMenu.SetActive(false);
		ItemMenu.SetActive(false);
		shopMenuObj.SetActive(false);
		OptionMenu.SetActive(false);

		MenuModel.SetActive (true);
		SelectCostumeModel.SetActive (false);

		ShareButton.SetActive (false);

		AreaButton.interactable = true;
		CharaButton.interactable = true;
		if (GlobalObject.GetItemCount() > 0) {
			ItemButton.interactable = true;
		} else {
			ItemButton.interactable = false;
		}

		BackArrow.SetActive (false);
		BackArrow2.SetActive (false);
		NextArrow.SetActive (false);

		JewelObj.SetActive (false);

		// The title shows the area number and its name, and it also works as a button that moves
		// on to the next area.
		MenuTitle.SetText (string.Format(SystemText.instance.GetText (SystemText.ID.TEXT_034), selectArea, GlobalObject.instance.AreaName[selectArea-1]));
		MenuTitle.ActiveButton ();
		MenuTitle.AddListener (delegate() {
			// The next area wraps to 1 once it passes either limit. For example, with ReleaseArea
			// 4, area 3 gives nextArea 4, which is above 3, so the list wraps to area 1.
			int nextArea = area+1;
			int max = Mathf.CeilToInt(GlobalObject.GetReleaseArea()/10000);
			if(nextArea > max){
				nextArea = 1;
			}
			if(nextArea > GlobalObject.ReleaseArea - 1){
				nextArea = 1;
			}
			OnClickGoStageSelect(nextArea);
		});

		// Objects tagged StageStars left over from an earlier visit are destroyed before the new
		// prefab is created.
		GameObject[] oldobj = GameObject.FindGameObjectsWithTag ("StageStars");
		foreach (GameObject obj in oldobj)
			Destroy (obj);

		int i = 0;
		// The prefab index is clamped. With ReleaseArea 5, areas 1 to 3 use prefabs 0 to 2, and
		// any higher area uses prefab 3.
		if (area < GlobalObject.ReleaseArea - 1) {
			StageSelectMenuInst = Instantiate (StageSelectArea [area - 1]);
		} else {
			StageSelectMenuInst = Instantiate (StageSelectArea [GlobalObject.ReleaseArea-2]);
		}
		StageSelectMenuInst.SetParent (MenuContentRoot, false);
		StageSelectMenuInst.gameObject.SetActive (true);

		Text[] sts = StageSelectMenuInst.GetComponentsInChildren<Text> ();
		i = 0;
		// Score texts are filled in the order GetComponentsInChildren returns them, so the n-th
		// text named StageStarGetStarNum gets stage n's score.
		foreach (Text st in sts) {
			if(st.name == "StageStarGetStarNum"){
				st.text = GlobalObject.GetScore (area - 1, i).ToString();
				i++;
			}
		}


		Button[] StageButtonList = StageSelectMenuInst.GetComponentsInChildren<Button> ();
		i = 1;
		foreach (Button button in StageButtonList) {
			// Each lambda captures its own copy of i, so each button passes its 1-based stage
			// number in hierarchy order instead of the loop's final value.
			int tmp = i;
			button.onClick.AddListener (() => {
				OnClickGotoStage (tmp);
			});
			i++;
		}
		Animator[] aniList=StageSelectMenuInst.GetComponentsInChildren<Animator> ();


		// The settlement flag packs decimal digits: thousands give the area, hundreds the 1-based
		// stage, tens the rank and ones the follow-up mode. For example, 2315 decodes to area 2,
		// stage 3, rank 1 and mode 5.
		int stageClearFlag = GlobalObject.GetFlag((int)GlobalObject.EFlag.eFlag_StarSettlementFlag);
		int animArea = stageClearFlag / 1000;
		int animStage = stageClearFlag/100 % 10;
		int animStageRank = stageClearFlag/10 % 10;
		int animStageSecQ = stageClearFlag % 10;

		int nowAreaStageNum = GlobalObject.gArea [area - 1];
		i = 0;
		// Only animators named StageStar1 to StageStar6 are handled, mapped to stage indices 0 to
		// 5. All other animators are skipped.
		foreach (Animator l in aniList) {
			if (l.name == "StageStar1") {
				i = 0;
			} else if (l.name == "StageStar2") {
				i = 1;
			} else if (l.name == "StageStar3") {
				i = 2;
			} else if (l.name == "StageStar4") {
				i = 3;
			} else if (l.name == "StageStar5") {
				i = 4;
			} else if (l.name == "StageStar6") {
				i = 5;
			} else {
				continue;
			}

			Animator[] Smallani = l.gameObject.GetComponentsInChildren<Animator>();
			int afterClear = GlobalObject.GetAfterClearFlag(area-1,i);
			foreach(Animator sani in Smallani) {
				if (sani.name == "StageStarRound") {
					// While the area's progress value is below gStageNum, the round marker is
					// hidden by scaling it to zero. Otherwise it is shown with the stage's
					// after-clear state.
					if(nowAreaStageNum < GlobalObject.gStageNum) {
						sani.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
					} else {
						sani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						sani.SetInteger ("StarMode", afterClear);
					}
				}
			}

			// Progress beyond gStageNum marks every star as cleared and fires the AreaAllClear
			// trigger. This takes precedence over a pending settlement animation.
			if (nowAreaStageNum > GlobalObject.gStageNum) {
				l.SetInteger ("StarMode", 2);
				l.SetTrigger ("AreaAllClear");
			} else if (animArea == area && i == animStage - 1) {
				l.SetInteger ("StarMode", animStageRank);
				StartCoroutine (PlayStageClearDirection (l, animStageSecQ));
			} else {
				// Otherwise the state is derived from the score and the stage's passing mark at
				// index (area - 1) * gStageNum + i. For example, with gStageNum 6, area 2 and i 3,
				// the index is 9. A score at or above the mark gives 2, any score above zero gives
				// 1, and no score gives 0.
				int pMark = GlobalObject.instance.StagePassingMark [(area - 1) * GlobalObject.gStageNum + i];
				int nowStar = GlobalObject.GetScore (area - 1, i);
				if (nowStar >= pMark) {
					l.SetInteger ("StarMode", 2);
				} else if (nowStar > 0) {
					l.SetInteger ("StarMode", 1);
				} else {
					l.SetInteger ("StarMode", 0);
				}
			}
		}
		if (nowAreaStageNum > 0) {
			GlobalObject.SetFlag (12, 0);
		}

		// The stage-select tutorial is shown once, after which flag 6 is set to 1. While bIsWindow
		// is true it is skipped and the flag stays 0, so it appears on a later visit.
		if (GlobalObject.GetFlag (6) == 0 && GlobalObject.instance.bIsWindow == false) {
			TutorialStageSelection1Inst = Instantiate (TutorialStageSelection1);
			TutorialStageSelection1Inst.SetParent (CanvasRoot, false);
			TutorialStageSelection1Inst.gameObject.SetActive (true);
			GlobalObject.SetFlag (6, 1);
		}
	}
	public void OnClickGoNoAreaSelect(){
		SoundManager.instance.PlaySE(0);
		NoImplementedWindowInst = Instantiate (NoImplementedWindow);
		NoImplementedWindowInst.SetParent (CanvasRoot, false);
		// Only the first Button found in the window gets the close handler.
		NoImplementedWindowButton = NoImplementedWindowInst.GetComponentInChildren<Button> ();
		NoImplementedWindowButton.onClick.AddListener (delegate() {
			OnClickReturnNoImpremant ();
		});
	}

	/// <summary>
	/// After 0.2 seconds, switches the star to its follow-up mode and fires its change trigger. It
	/// then clears and saves the settlement flag so the animation does not replay on the next
	/// visit.
	/// </summary>
	private IEnumerator PlayStageClearDirection(Animator ani, int mode){
		yield return new WaitForSeconds (0.2f);
		ani.SetInteger ("StarMode", mode) ;
		ani.SetTrigger ("Chenge") ;
		GlobalObject.SetFlag ((int)GlobalObject.EFlag.eFlag_StarSettlementFlag, 0);
		GlobalObject.instance.SaveGameData ();
	}
	private IEnumerator PlayAreaClearDirection(){
		yield return new WaitForSeconds (0.5f);
		GlobalObject.SetFlag (FlagMemory.eStoryDemo13, 0);
	}

	/// <summary>
	/// Reopens stage select for the area remembered in gSelectedArea.
	/// </summary>
	public void OnClickReturnStageSelect(){
		OnClickGoStageSelect (GlobalObject.gSelectedArea);
	}

	public void OnClickGotoCharacterMenu(){
		SoundManager.instance.PlaySE(0);
		GlobalObject.gReturnTitle = false;
		GoCharacterMenu ();
	}

	public void OnClickGotoCharacterSelectMenu(){
		SoundManager.instance.PlaySE(0);
		GoCharacterSelectMenu ();
	}

	public void OnClickGotoCostumeSelectMenu(){
		SoundManager.instance.PlaySE(0);
		GoCostumeSelectMenu ();
	}

	public void OnClickButtonListPagePrevious(){
		switch (MenuMode) {
		case EMenuMode.eMenuModeAreaSelect:
		case EMenuMode.eMenuModeItemMenu:
			SoundManager.instance.PlaySE (0);
			// In scrolling modes, previous sets ScrollButtonX to +ScrollButtonXPower and next sets
			// it to the negative value.
			ScrollButtonX = ScrollButtonXPower;
			break;

		case EMenuMode.eMenuModeCharacterSelect:
			SoundManager.instance.PlaySE (0);
			ButtonListPage--;
			// Steps back through 1-based pages and wraps around. With ButtonListPageMax 3, page 1
			// becomes 0, then (0 + 2) % 3 + 1 = 3. Page 3 becomes 2, then 4 % 3 + 1 = 2.
			ButtonListPage = (ButtonListPage + ButtonListPageMax - 1) % ButtonListPageMax + 1;
			UpdateCharacterSelectMenu ();
			break;

		case EMenuMode.eMenuModeShopCharacter:
		case EMenuMode.eMenuModeShopItem:
		case EMenuMode.eMenuModeShopCostume:
		case EMenuMode.eMenuModeShopJewel:
			SoundManager.instance.PlaySE (0);
			ScrollButtonX = ScrollButtonXPower;
			break;

		case EMenuMode.eMenuModeCostumeSelect:
			SoundManager.instance.PlaySE (0);
			ButtonListPage--;
			ButtonListPage = (ButtonListPage + ButtonListPageMax - 1) % ButtonListPageMax + 1;
			UpdateCostumeSelectMenu ();
			break;

		case EMenuMode.eMenuModeCharacterIntoroduce:
			int oldHoshikui = selectHoshikui;
			// Steps backwards with wraparound and skips characters whose entry is -1. The loop
			// needs at least one entry that is not -1. Sound and refresh happen only if the
			// selection actually changed.
			do {
				selectHoshikui--;
				if (selectHoshikui < 0) {
					selectHoshikui = GlobalObject.gHoshikuiKindMax - 1;
				}
			} while (GlobalObject.gGetHoshikui [selectHoshikui] == -1);
			if(oldHoshikui!=selectHoshikui && selectHoshikui>=0){
				SoundManager.instance.PlaySE (0);
				UpdateCharacterIntoroduction (selectHoshikui);
			}
			break;

		case EMenuMode.eMenuModePlayingManual:
			int pPage = PlayingManualPage;
			SoundManager.instance.PlaySE(0);
			// Manual pages form separate cycles: pages 1 to 8 wrap into each other, 9 and 10
			// alternate, 11 to 15 wrap, and 16 and 17 alternate. Going back from page 1 therefore
			// lands on page 8.
			if (pPage == 16) {
				pPage = 17;
			} else if (pPage == 11) {
				pPage = 15;
			} else if (pPage == 9) {
				pPage = 10;
			} else if (pPage == 1) {
				pPage = 8;
			} else {
				pPage--;
			}
			PlayingManualPage = pPage;
			SetPlayingManualPage (pPage);
			break;
		}
	}

	public void OnClickButtonListPageNext(){
		switch(MenuMode) {
		case EMenuMode.eMenuModeAreaSelect:
		case EMenuMode.eMenuModeItemMenu:
			SoundManager.instance.PlaySE(0);
			ScrollButtonX = -ScrollButtonXPower;
			break;

		case EMenuMode.eMenuModeCharacterSelect:
			SoundManager.instance.PlaySE(0);
			ButtonListPage--;
			// Steps forward through 1-based pages and wraps around. With max 3, page 3 becomes 2,
			// then 3 % 3 + 1 = 1. Page 1 becomes 0, then 1 % 3 + 1 = 2.
			ButtonListPage=(ButtonListPage+1)%ButtonListPageMax + 1;
			UpdateCharacterSelectMenu ();
			break;

		case EMenuMode.eMenuModeCostumeSelect:
			SoundManager.instance.PlaySE (0);
			ButtonListPage--;
			ButtonListPage=(ButtonListPage+1)%ButtonListPageMax + 1;
			UpdateCostumeSelectMenu ();
			break;

		case EMenuMode.eMenuModeShopCharacter:
		case EMenuMode.eMenuModeShopItem:
		case EMenuMode.eMenuModeShopCostume:
		case EMenuMode.eMenuModeShopJewel:
			SoundManager.instance.PlaySE (0);
			ScrollButtonX = -ScrollButtonXPower;
			break;
		case EMenuMode.eMenuModeCharacterIntoroduce:
			int oldHoshikui = selectHoshikui;
			do {
				selectHoshikui++;
				if (selectHoshikui >= GlobalObject.gHoshikuiKindMax) {
					selectHoshikui = 0;
				}
			} while (GlobalObject.gGetHoshikui [selectHoshikui] == -1);
			if (oldHoshikui != selectHoshikui) {
				SoundManager.instance.PlaySE (0);
				UpdateCharacterIntoroduction (selectHoshikui);
			}
			break;

		case EMenuMode.eMenuModePlayingManual:
			int pPage = PlayingManualPage;
			SoundManager.instance.PlaySE(0);
			// These are the forward counterparts of the page cycles in
			// OnClickButtonListPagePrevious, so page 8 leads back to page 1.
			if (pPage == 17) {
				pPage = 16;
			} else if (pPage == 15) {
				pPage = 11;
			} else if (pPage == 10) {
				pPage = 9;
			} else if (pPage == 8) {
				pPage = 1;
			} else {
				pPage++;
			}
			PlayingManualPage = pPage;
			SetPlayingManualPage (pPage);
			break;
		}
	}

	public void OnClickButtonListButton(int no){
		SoundManager.instance.PlaySE(0);
		
		// In any mode other than these two, the button only plays the sound.
		switch (MenuMode) {
		case EMenuMode.eMenuModeCharacterSelect:
			GoCharacterIntoroduction (no);
			break;

		case EMenuMode.eMenuModeCostumeSelect:
			OnClickSetCostume (no);
			break;
		}
	}

	/// <summary>
	/// Stores the selected character through SetHoshikui, returns to the character menu, then
	/// saves.
	/// </summary>
	public void OnClickBringHoshikui(){
		SoundManager.instance.PlaySE(0);
		GlobalObject.SetHoshikui (selectHoshikui);
		GoCharacterMenu ();
		GlobalObject.instance.SaveGameData();
	}

	public void OnClickFavouriteHoshikui(){
		SoundManager.instance.PlaySE(0);
		// Toggles the selected entry between 3 and 2, and any value other than 3 becomes 3. The
		// star image becomes opaque at 3 and fully transparent otherwise.
		if (GlobalObject.gGetHoshikui [selectHoshikui] == 3) {
			GlobalObject.gGetHoshikui [selectHoshikui] = 2;
		} else {
			GlobalObject.gGetHoshikui [selectHoshikui] = 3;
		}
		Image[] images = CharaIntroMenu.GetComponentsInChildren<Image>();
		foreach (Image i in images) {
			if (i.name == "CharaSelectInfoStar") {
				if (GlobalObject.gGetHoshikui [selectHoshikui] == 3) {
					Color c = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					i.color = c;
				} else {
					Color c = new Color (1.0f, 1.0f, 1.0f, 0.0f);
					i.color = c;
				}
			}
		}
		GlobalObject.instance.SaveGameData ();
	}

	public void OnClickSetCostume(int no){
		// Converts the clicked slot into a position among owned costumes, counting only entries
		// that are not -1. For example, page 2 with 6 slots and no 1 gives getNo 7, which matches
		// the eighth such entry because j starts at 0. The loop assumes that entry exists.
		int getNo = (ButtonListPage-1) * ButtonListPageNum + no;
		int i = 0;
		int j = 0;
		while (true) {
			if (GlobalObject.gGetCostume [i] != -1) {
				if (j == getNo) {
					break;
				}
				j++;
			}
			i++;
		}
		// Only entries equal to 2 can be worn. Any other value plays the error sound instead, but
		// the data is saved in both cases.
		if (GlobalObject.gGetCostume [i] == 2) {
			SoundManager.instance.PlaySE (0);
			GlobalObject.SetCostume (i);
		} else {
			SoundManager.instance.PlaySE(2);
		}
		GlobalObject.instance.SaveGameData ();
	}

	public void OnClickTakeOffCostume(){
		SoundManager.instance.PlaySE(2);
		// A costume value of -1 means no costume is worn.
		GlobalObject.SetCostume (-1);
		GlobalObject.instance.SaveGameData();
	}

	public void OnClickGotoItemMenu(){
		SoundManager.instance.PlaySE(0);
		GlobalObject.gReturnTitle = false;
		GoItemMenu ();
	}

	public void OnClickGotoOptionMenu(){
		SoundManager.instance.PlaySE(0);
		GlobalObject.gReturnTitle = false;
		GoOptionMenu ();
	}

	public void OnClickGotoShopMenu(){
		SoundManager.instance.PlaySE(0);
		GlobalObject.gReturnTitle = false;
		GoShopMenu ();
	}

	public void OnClickGotoCharacterShopMenu(){
		SoundManager.instance.PlaySE(0);
		GoCharacterShop ();
	}

	public void OnClickGotoItemShopMenu(){
		SoundManager.instance.PlaySE(0);
		GoItemShop ();
	}

	public void OnClickGotoCostumeShopMenu(){
		SoundManager.instance.PlaySE(0);
		GoCostumeShop ();
	}

	public void OnClickGotoJewelShopMenu(){
		SoundManager.instance.PlaySE(0);
		GoJewelShop ();
	}

	public void OnClickGotoPlayerProfileMenu(){
		SoundManager.instance.PlaySE(0);
		GoPlayerProfile ();
	}

	public void OnClickGotoNewsInformation(){
		SoundManager.instance.PlaySE(0);
		GoNewsMenu ();
	}

	public void OnClickGotoUpdateInformation(){
		SoundManager.instance.PlaySE (0);
		GoUpdateInformationMenu ();
	}

	public void OnClickGotoInstructionPlaying(){
		SoundManager.instance.PlaySE(0);
		GoPlayingMenu ();
	}

	public void OnClickGotoPageInstructionPlaying(int page){
		Debug.Log ("page " + page.ToString ()) ;
		SoundManager.instance.PlaySE(0);
		PlayingManualPage = page;
		SetPlayingManualPage (PlayingManualPage);
	}

	public void OnClickGotoSoundSettingsMenu(){
		SoundManager.instance.PlaySE(0);
		GoSoundSettings ();
	}

	public void OnChangeSliderBGMVolume(){
		// Both volume changes take effect immediately. The sound-effect slider plays a sample so
		// the new level can be heard.
		GlobalObject.gBGMVolume = VolumeBGMSetting.value;
		SoundManager.instance.UpdateBGMVolume ();
	}

	public void OnChangeSliderSEVolume(){
		GlobalObject.gSEVolume = VolumeSESetting.value;
		SoundManager.instance.PlaySE (0);
	}

	public void OnClickSaveLocalNotice(){
		Slider[] sliders = PushNoticeMenuInst.GetComponentsInChildren<Slider>();
		Debug.Log ("Change Notice Settings.");
		int setFlag = 0;
		int setNoticeCount = 0;
		// Each slider becomes one bit in hierarchy order, and a non-zero value sets its bit. For
		// example, values 1, 0 and 1 give 1 + 4 = 5, which is stored in flag 18.
		foreach (Slider s in sliders) {
			if(s.value == 0.0f){
				Debug.Log(setFlag.ToString() + " OFF");
			}else{
				Debug.Log(setFlag.ToString() + " ON");
				setNoticeCount += 1<<setFlag;
			}

			setFlag++;
		}

		Debug.Log ("SET " + setNoticeCount.ToString ());
		GlobalObject.SetFlag (18, setNoticeCount);
		GlobalObject.instance.SaveGameData();
		SoundManager.instance.PlaySE (0);
		GoOptionMenu ();
	}

	public void OnClickGotoOPViewer(){
		// Flag 0 is set to 2 and BGM 2 is started before the OP scene loads.
		GlobalObject.SetFlag (0, 2);
		SoundManager.instance.StopBGM ();

		SoundManager.instance.PlayBGM (2);
		SoundManager.instance.PlaySE (0);
		SceneManager.LoadScene ("OP");

	}

	public void OnClickGotoCreditsViewer(){
		SoundManager.instance.PlaySE (0);
		GoCreditsViewer ();
	}

	public void OnCLickGotoTradeLaw(){
		SoundManager.instance.PlaySE (0);
		GoTradeLawMenu ();
	}

	public void OnClickGotoRestorePerchasing(){
		SoundManager.instance.PlaySE (0);
		GoRestorePerchasing ();
	}

	public void OnClickGotoPresentMenu(){
		SoundManager.instance.PlaySE (0);
		GoPresentMenu ();
	}

	public void OnClickGotoGameTest(){
		SoundManager.instance.PlaySE(1);
		GlobalObject.gStageName = "Game";
		SceneManager.LoadScene ("Game");
	}

	public void OnClickGotoStage(int n){
		// The stage starts only if GainStamina(0) returns more than zero. Otherwise the
		// stamina-out window opens.
		if (GlobalObject.GainStamina (0) <= 0) {
			SetStaminaOutWindow ();
		} else {
			SoundManager.instance.PlaySE (1);
			StartCoroutine (StartGame (n));
		}
	}

	public void SetStaminaOutWindow(){
		StaminaOutWindowInst = Instantiate (StaminaOutWindow);
		StaminaOutWindowInst.SetParent (CanvasRoot, false);
		Button[] buttons = StaminaOutWindowInst.GetComponentsInChildren<Button>();

		int cnt = 0;
		// Each button passes its hierarchy index to OnClickReturnStaminaCHeck. The second button,
		// index 1, is disabled when the player has no items.
		foreach (Button b in buttons) {
			int tmp = cnt;
			b.onClick.AddListener (() => {
				OnClickReturnStaminaCHeck (tmp);
			});
			if (cnt == 1 && GlobalObject.GetItemCount () == 0) {
				b.interactable = false;
			}
			cnt++;
		}
	}

	/// <summary>
	/// After a one-second delay, builds the scene name from the area padded to two digits and the
	/// stage number, so area 3, stage 4 gives "03_4". Stamina is spent only when
	/// GetHoshiBonusByItem() returns 0; otherwise the item bonus is recorded instead. Data is saved
	/// before the scene loads.
	/// </summary>
	private IEnumerator StartGame(int n){
		yield return new WaitForSeconds (1.0f);
		SoundManager.instance.StopBGM ();
		string stg = string.Format("{0,2:D2}_{1,1}",selectArea,n);
		GlobalObject.gSelectedStage = n;
		if (GlobalObject.GetHoshiBonusByItem () == 0) {
			GlobalObject.gHoshiGetBonusByItem = 0;
			GlobalObject.GainStamina (-1);
		} else {
			GlobalObject.gHoshiGetBonusByItem = GlobalObject.GetHoshiBonusByItem ();
		}
		GlobalObject.instance.SaveGameData ();
		GlobalObject.gStageName = stg;
		GlobalObject.gResultStageName = GlobalObject.instance.AreaName [selectArea-1];
		SceneManager.LoadScene (GlobalObject.gStageName);
	}
}
