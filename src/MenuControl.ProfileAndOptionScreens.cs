/*
 * Switches the menu among the shop, player profile, news, how-to-play, sound, credits, trade law,
 * update information and push notice screens, and refreshes the shop after a purchase. Each
 * full-screen Go method sets MenuMode, turns on its one panel and turns every other panel off,
 * destroys any open common window, re-enables the header buttons, and sets the title.
 * UpdateShopItemDisplay reads purchase flag 17 to choose between a loading icon and a result
 * window, then resets the flag to 0. The profile close-up pair only swaps two panels. Share
 * captures a screenshot as a coroutine. SetPlayingManualPage maps a page index to a visible page
 * and a per-chapter counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public partial class MenuControl : MonoBehaviour {

	/**
	 * @brief ショップの表示を更新します.
	 */
	public void UpdateShopItemDisplay() {
		// 復元中に購入が更新されてしまうと危険なのでここで飛ばす
		if (this.MenuMode == EMenuMode.eMenuModeRestorePerchasing) {
			// In restore mode the shop list is not refreshed and GoOptionMenu is called instead.
			// The steps after this chain still run, so the message picked later depends on the
			// MenuMode that GoOptionMenu leaves behind.
			this.GoOptionMenu();
		}
		// アイテムの情報を更新する
		else if( this.MenuMode == EMenuMode.eMenuModeShopCharacter )
		{
			// The character and costume shops hide the costume purchase popup, while the jewel
			// shop and the final branch hide the plain purchase popup.
			this.UpdateShopHoshikui();
			this.PurchaseCostumeWindowMenu.SetActive(false);
		} else if( this.MenuMode == EMenuMode.eMenuModeShopCostume ) {
			this.UpdateShopCostume();
			this.PurchaseCostumeWindowMenu.SetActive(false);
		} else if( this.MenuMode == EMenuMode.eMenuModeShopJewel ) {
			this.UpdateShopJewel();
			this.PurchaseWindowMenu.SetActive(false);
		} else {
			// Any mode not matched above falls through to the item shop refresh, including modes
			// that are not shop screens.
			this.UpdateShopItem();
			this.PurchaseWindowMenu.SetActive(false);
		}

		// アイテムのボタンの有効、無効を再設定する
		if (GlobalObject.GetItemCount() > 0) {
			// The button is enabled only for a count above 0, so a count of 0 or below disables
			// it.
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}

		// 購入リクエスト用ロード中アイコンの表示
		if (GlobalObject.GetFlag(17) == 3)
		{
			// Of the flag 17 values, only 3 shows the loading icon, and 3 is also the one value
			// that blocks the result window below. The flag is cleared to 0 at the end of the
			// method whatever its value was.
			LoadingIconInst.gameObject.SetActive(true);
		} else {
			LoadingIconInst.gameObject.SetActive(false);
		}

		// 購入時の確認ウィンドウ
		if (!IsCommonWindow && GlobalObject.GetFlag(17) != 3)
		{
			// インスタンス作って共通ウィンドウを生成
			CommonWindowInst = Instantiate<RectTransform>(CommonWindow);
			// Passing false keeps the prefab's own local layout under CanvasRoot instead of
			// keeping its world position. The window is built only when none is marked open, so
			// IsCommonWindow guards against stacking windows.
			this.CommonWindowInst.SetParent(CanvasRoot, false);

			// テキストを表示
			foreach (Text t in this.CommonWindowInst.GetComponentsInChildren<Text>())
			{
				// Only a Text named CommonMesText receives the message, and other Text children
				// keep their prefab text.
				if (t.name == "CommonMesText") {
					// Option menu mode takes precedence over flag 17. That mode always shows
					// TEXT_052, whatever the flag holds.
					if (MenuMode == EMenuMode.eMenuModeOptionMenu) {
						t.text = SystemText.instance.GetText(SystemText.ID.TEXT_052);	// "ログイン認証に成功しました。"
					} else if (GlobalObject.GetFlag(17) == 1) {
                        // 成功
                        t.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_053), PurchasingItemName);	// [商品名]の購入が完了しました!
                        // For item type 2 the extra TEXT_054 line is appended to the formatted
                        // success message.
                        if (PurchasingItemType == 2) {
                            t.text = t.text + SystemText.instance.GetText(SystemText.ID.TEXT_054);	// (商品名)に着せかえて遊ぼう！
                        }
                    } else {
						// Outside option mode, any flag value other than 1 reaches here. For
						// example, 0 or 2 shows TEXT_055.
						t.text = SystemText.instance.GetText(SystemText.ID.TEXT_055);	// エラー
					}
				}
			}

			// ボタンを登録
			CommonWindowButton = this.CommonWindowInst.GetComponentInChildren<Button>();
			// The close handler is attached only to the first Button found in the window.
			CommonWindowButton.onClick.AddListener(() => {
				this.OnClickCloseCommonWindow();}
			);

			// フラグ制御
			IsCommonWindow = true;
			// 着せ替えの場合は2回目以降のウィンドウ登録を防ぐ為ボタンリスナをすべて削除
			foreach( Button b in this.PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>(true) )
			{
				// The true argument also reaches inactive buttons, so listeners are stripped from
				// the hidden costume popup's yes, no and English buy buttons. Without this,
				// reopening the popup would register its handlers again.
				if( b.name == "ShopCosPopupYesButton" || b.name == "ShopCosPopupNoButton" || b.name == "ShopCosPopupBuyButton_en") {
					b.onClick.RemoveAllListeners();
				}
			}
			// The purchase window's cancel button loses its listeners in the same step.
			this.PerchaseWinButtonCANCEL.onClick.RemoveAllListeners();
						
		}
			
		// 購入フラグ初期化
		GlobalObject.SetFlag(17, 0);
	}
		
	/**
	 * @brief プレイヤーミニ情報を表示します.
	 * 
	 * プレイヤーのミニ情報を表示状態にして、プレイヤー画像を表示します。
	 */
	public void GoPlayerProfile()
	{
		// モードを変更する
		this.MenuMode = EMenuMode.eMenuModePlayerProfile;

		// メニューを切り替える
		this.MainMenu.SetActive(true);
		// The same panel list appears in every full-screen Go method, with only the target panel
		// set true. A panel added to the menu must be added to each list, or it stays visible on
		// screens it does not belong to.
		this.Header.SetActive(true);
		this.Contents.SetActive(true);
		this.rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(true);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			// IsCommonWindow is cleared together with the destroy so that UpdateShopItemDisplay
			// can create a fresh window later.
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}

		// モデルを切り替える
		this.MenuModel.SetActive(false);
		// Unlike the other Go methods, the profile screen hides MenuModel as well as the costume
		// model.
		this.SelectCostumeModel.SetActive(false);

		// プロフィールアップ非表示にする
		this.ProfileCloseUpMenu.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		// The share button is shown only on this screen. Every other Go method here hides it.
		this.ShareButton.SetActive(true);
		this.BackArrow.SetActive(false);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(false);

		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_024));
		// The title text comes from SystemText by ID and is then switched to its normal style.
		this.MenuTitle.ActiveNormal();

		// プロフィールのステータス情報を反映させる
		this.ProfHoshikuiNameText.text = GlobalObject.instance.HoshikuiName[GlobalObject.GetHoshikui()];
		// A costume value of -1 means none is worn and shows TEXT_056. Any other value is used
		// directly as an index into CostumeName.
		if (GlobalObject.GetCostume() != -1) {
			this.ProfCostumeNameText.text = GlobalObject.instance.CostumeName[GlobalObject.GetCostume()];
		} else {
			this.ProfCostumeNameText.text = SystemText.instance.GetText(SystemText.ID.TEXT_056);	// "なし"
		}
		int ReleaseArea = GlobalObject.GetReleaseArea();
		// Each progress value packs two numbers. The quotient by 10000 is shown first and the
		// remainder second, so 30012 is displayed as "3/12".
		this.ProfReleaseAreaText.text = string.Format("{0}/{1}", ReleaseArea/10000, ReleaseArea%10000);
		int NormalClear = GlobalObject.GetNormalClearStage();
		this.ProfNormalClearText.text = string.Format("{0}/{1}", NormalClear/10000, NormalClear%10000);
		int PerfectClear = GlobalObject.GetPerfectClearStage();
		this.ProfPerfectClearText.text = string.Format("{0}/{1}", PerfectClear/10000, PerfectClear%10000);
		int HoshikuGetting = GlobalObject.GetHoshikuiGatheringCount();
		this.ProfHoshikuNumberText.text = string.Format("{0}/{1}", HoshikuGetting/10000, HoshikuGetting%10000);
		int CostumeGetting = GlobalObject.GetCostumeGatheringCount();
		this.ProfCostumeNumberText.text = string.Format("{0}/{1}", CostumeGetting/10000, CostumeGetting%10000);
		// The play count is shown as a plain number, without the packed format.
		this.ProfPlayingCountText.text = GlobalObject.gPlayingTimes.ToString();
	}
		
	/**
	 * @brief プレイヤーアップ情報を表示します.
	 * 
	 * プレイヤー情報を表示状態にして、プレイヤー画像を表示します。
	 */
	public void GoProfileCloseUp() {
        // Entering the close-up plays SE 0 and returning plays SE 2. Neither method touches the
        // other panels or the header, so both assume the profile screen is already set up.
        SoundManager.instance.PlaySE(0);
        this.MenuMode = EMenuMode.eMenuModePlayerProfileCloseUp;

		// モデルを切り替える
		this.ProfileMenu.SetActive(false);
		this.SelectCostumeModel.SetActive(false);

		// プロフィールアップ表示にする
		this.ProfileCloseUpMenu.SetActive(true);

	}

	/**
	 * @brief プレイヤー情報を表示します.
	 * 
	 * プレイヤー情報を表示状態にして、プレイヤー画像を表示します。
	 */
	public void ReturnProfileCloseUp() {
        // Restores the profile panel and mode without re-reading the status texts set by
        // GoPlayerProfile.
        SoundManager.instance.PlaySE(2);
        this.MenuMode = EMenuMode.eMenuModePlayerProfile;

		// モデルを切り替える
		this.ProfileMenu.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// プロフィールアップ非表示にする
		this.ProfileCloseUpMenu.SetActive(false);
	}

	/**
	 * @brief ソーシャルボタン
	 * 
	 * ブログ、SNSへのリンク
	 */
	public void OnClickShare()
	{
		// Share waits across frames, so it must run as a coroutine rather than as a plain call.
		StartCoroutine (Share());
	}

	private IEnumerator Share()
	{
		// A bare file name is given to CaptureScreenshot, which on mobile writes it under
		// persistentDataPath. texture_url is built to point at that same file.
		string file_name = "screenshot.png";
        string message = SystemText.instance.GetText(SystemText.ID.TEXT_062);
		string url = "http://www.game-studio.example/smartphone/hoshikui/";
		string texture_url = Application.persistentDataPath + "/" + file_name;
		// The old screenshot is deleted first so that the existence check below waits for the new
		// capture, not a leftover file.
		File.Delete (texture_url);
		// Waiting for end of frame lets the current frame finish rendering before it is captured,
		// and the second wait gives the capture a frame to start.
		yield return new WaitForEndOfFrame();
        Application.CaptureScreenshot (file_name);
		yield return new WaitForEndOfFrame();

		// A small native activity indicator spins while the file is being written.
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator ();

		// The file is polled once per frame, and deltaTime is added up as the elapsed time.
		float latency = 0f;
		float latencyLimit = 5f;

		// At 60 fps the 5 second limit is roughly 300 frames.
		while (latency < latencyLimit) {
			if (File.Exists(texture_url)) {
				break;
			}
			latency += Time.deltaTime;
			yield return null;
		}

		// On timeout the indicator is stopped and the coroutine ends without sharing.
		if (latency >= latencyLimit) {
			Handheld.StopActivityIndicator ();
			yield break;
		}
			
		long filesize = 0L;

		// ファイルサイズ取得
		while (filesize == 0L) {
			// Polls each frame until the file has a non-zero length, so a partly created empty
			// file is not shared. This loop has no time limit.
			yield return null;
			FileInfo fi = new FileInfo (texture_url);
			if (fi != null) {
				filesize = fi.Length;
			}
		}
		Handheld.StopActivityIndicator ();
		// Hands the message text, the link and the screenshot path to the native share sheet.
		SocialConnector.Share (
			message,
			url,
			texture_url
		);
	}

	/**
	 * @brief お知らせメニューを開く.
	 */
	public void GoNewsMenu()
	{
		// モードを変更する
		this.MenuMode = EMenuMode.eMenuModeNewsInformation;

		// メインメニューへ戻る
		this.MainMenu.SetActive(true);
        // The same layout as the other option screens, with the news panel the only one switched
        // on.
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        this.rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(true);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}

		// モデルを切り替える
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		// Share and all arrows are hidden because the news screen has no pages.
		this.ShareButton.SetActive(false);
		this.BackArrow.SetActive(false);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(false);


		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_025));
		this.MenuTitle.ActiveNormal();
	}

	/**
	 * @brief 遊び方メニューを開く.
	 */
	public void GoPlayingMenu()
	{
		// モードを変更する
		this.MenuMode = EMenuMode.eMenuModePlayingManual;

		// メインメニューへ戻る
		this.MainMenu.SetActive(true);
		this.Header.SetActive(true);
		this.Contents.SetActive(true);
		rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(true);
		this.SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}

		// モデルを切り替える
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
		// These arrows are switched on here, but SetPlayingManualPage(0) below turns them off
		// again for the first page.
		this.BackArrow.SetActive(true);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(true);

		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_026));
		this.MenuTitle.ActiveNormal();

		// 表示の初期化
		PlayingManualPage = 0;
		// The manual always reopens at page 0, the cover page.
		this.SetPlayingManualPage(PlayingManualPage);
	}

	/**
	 * @brief 遊び方メニューページ変更.
	 */
	public void SetPlayingManualPage(int page) {
		int i = 0;

		// Page 0 hides the counter and both arrows, and every other page shows them. Page bounds
		// are not checked here, so callers must keep the index in range.
		if (page == 0) {
			PlayingMenuPage.gameObject.SetActive (false);
			BackArrow.SetActive (false);
			NextArrow.SetActive (false);
		} else {
			PlayingMenuPage.gameObject.SetActive (true);
			BackArrow.SetActive (true);
			NextArrow.SetActive (true);
		}
			
		// Only the PlayingManual entry whose index equals page is shown. A page beyond the list's
		// end leaves every entry hidden.
		foreach (var obj in PlayingManual) {
			if (page == i) {
				obj.gameObject.SetActive (true);
			} else {
				obj.gameObject.SetActive (false);
			}
			++i;
		}

		// The defaults cover pages 1 to 8, shown as 1/8 to 8/8.
		int base_page = 0;	// 章の始まり
		int add_page = 8;	// ページ総数

		// ページ数の数え方を特殊にしないとページの表示が1ページづつズレてしまう。
		// log追加はページ数にlogを追加する都度変更する必要がある。
		if (page >= 16) {
			// Chapters are 9–10, then 11–15, then 16 upward, each counted from 1. For example,
			// page 12 takes base 10 and total 5 and shows "2/5", and page 9 shows "1/2". Page 0
			// would give "0/8", but its counter is hidden.
			base_page = 15;
			add_page = 2;
		} else if (page >= 11) {
			base_page = 10;
			add_page = 5;
		} else if (page >= 9) {
			base_page = 8;
			add_page = 2;
		}
		// Adding or removing a manual page means moving these boundaries, or every later counter
		// is off by one.
		PlayingMenuPageText.text = (page - base_page).ToString() + "/" + add_page.ToString();
	}

	/**
	 * @brief 音量を編集するメニューを開く.
	 */
	public void GoSoundSettings()
	{
		// モードを変更する
		this.MenuMode = EMenuMode.eMenuModeSoundSettingMenu;

		// メインメニューへ戻る
		this.MainMenu.SetActive(true);
		this.Header.SetActive(true);
		this.Contents.SetActive(true);
		rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(true);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}

		// モデルを切り替える
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
		this.BackArrow.SetActive(false);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(false);

		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_027));
		this.MenuTitle.ActiveNormal();

		// 音量の初期化
		VolumeBGMSetting.value = GlobalObject.gBGMVolume;
		// The sliders are loaded from the stored BGM and SE volumes each time the screen opens,
		// and gSoundReturn is set to true on every entry.
		VolumeSESetting.value = GlobalObject.gSEVolume;
		GlobalObject.gSoundReturn = true;
	}

	/**
	 * @brief クレジット表記を開く.
	 */
	public void GoCreditsViewer()
	{
		// モードを変更する
		this.MenuMode = EMenuMode.eMenuModeCreditsViewer;

		// メインメニューへ戻る
		this.MainMenu.SetActive(true);
        // The same layout as the other option screens, with only the credits panel shown.
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        this.rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(true);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}

		// モデルを切り替える
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
		this.BackArrow.SetActive(false);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(false);

		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_028));
		this.MenuTitle.ActiveNormal();
	}

	/**
	 * @brief 特定商取引法表示へ切り替える.
	 */
	public void GoTradeLawMenu()
	{
		// モードを変更する
		this.MenuMode = EMenuMode.eMenuModeTradeLawViewer;

		// メインメニューへ戻る
		this.MainMenu.SetActive(true);
        // The same layout as the other option screens, with only the trade law panel shown.
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(true);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}

		// モデルを切り替える
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
		this.BackArrow.SetActive(false);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(false);

		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_029));
		this.MenuTitle.ActiveNormal();
	}

	/**
	 * @brief UPDATEメニューを開く.
	 */
	public void GoUpdateInformationMenu()
	{
		// モードを変更する
		this.MenuMode = EMenuMode.eMenuModeUpdateInformationMenu;

		// メインメニューへ戻る
		this.MainMenu.SetActive(true);
        // The same layout as the other option screens, with only the update information panel
        // shown.
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(false);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(true);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}

		// モデルを切り替える
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
		this.BackArrow.SetActive(false);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(false);

		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_030));
		this.MenuTitle.ActiveNormal();
	}
		
	/**
	 * @brief 通知設定メニューへ切り替える.
	 */
	public void GoNoticeSettings()
	{
        // Unlike the other full-screen Go methods, this one plays SE 0 when it opens.
        SoundManager.instance.PlaySE(0);
        this.MenuMode = EMenuMode.eMenuModeNoticeSettingMenu;

		// メインメニューへ戻る
		this.MainMenu.SetActive(true);
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        rightArea.SetActive(false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst.gameObject.SetActive(true);
		ClearPresentMenuInst.gameObject.SetActive(false);
		UpdateInformationInst.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// 共通ウィンドウを閉じる
		if (this.CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(this.CommonWindowInst.gameObject);
		}
            
		// モデルを切り替える
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);

		// ボタンを有効にする
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// アイテムがあるかどうか
		if (GlobalObject.GetItemCount() > 0) {
			this.ItemButton.interactable = true;
		} else {
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
		this.BackArrow.SetActive(false);
		this.BackArrow2.SetActive(false);
		this.NextArrow.SetActive(false);

		// タイトル設定
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_031));
		this.MenuTitle.ActiveNormal();

		// プッシュ通知設定の値を変更
		Slider[] SliderArray = PushNoticeMenuInst.GetComponentsInChildren<Slider>();
		// Flag 18 is read as a bit mask, with one bit for each slider in hierarchy order.
		int flag = GlobalObject.GetFlag(18);
		int i = 1;
		// The first slider reads bit 1, the second bit 2 and the third bit 4. A flag of 5
		// therefore turns the first and third sliders on and the second off.
		foreach (Slider e in SliderArray) {
			if ((flag & i) != 0) {
				e.value = 1.0f;
			} else {
				e.value = 0.0f;
			}
			// The mask doubles for each slider. With more than 31 sliders the shift would move
			// past the sign bit of the int.
			i <<= 1;
		}
	}

}
