/*
 * Drives the character list, costume list, character introduction, item list and option screens of
 * MenuControl. Each entry method sets MenuMode, switches panels and header buttons, sets the
 * title, and then fills the screen. The two list screens share ButtonListPage, ButtonListPageNum
 * and ButtonListPageMax: the entry method resets to page 1 and the matching Update method fills
 * the slots for the current page. Character and costume entries come from
 * GlobalObject.gGetHoshikui and gGetCostume, and entries equal to -1 are left out of every list,
 * count and page position. Using an item takes two steps: a list row calls ConfirmItemUsing, whose
 * popup buttons call ExecuteItemUsing, which applies the effect, empties the inventory slot, saves
 * and rebuilds the item list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using UnityEngine.SocialPlatforms;

/// <summary>
/// メニュー制御クラス
/// </summary>
public partial class MenuControl : MonoBehaviour {
	
    /// <summary>
    /// キャラクター選択画面へ移行する
    /// </summary>
    public void GoCharacterSelectMenu()
	{
		// メニュー状態、アクティブ設定
		MenuMode				= EMenuMode.eMenuModeCharacterSelect;

		// The character list and the costume list share ButtonListMenu. Of the screens in this
		// file, only the costume list shows CostumeCastOffButton.
		CharacterMenu			.SetActive(false);
		ButtonListMenu			.SetActive(true);
		CharaIntroMenu			.SetActive(false);
		AreaButton				.interactable = true;
		CharaButton				.interactable = true;
		// The item tab can be used only while GlobalObject.GetItemCount() is above zero.
		if (GlobalObject.GetItemCount() > 0)
		{
			ItemButton			.interactable = true;
		}
		else
		{
			ItemButton			.interactable = false;
		}
		OptionButton			.interactable = true;
		ShopButton				.interactable = true;
		CostumeCastOffButton	.gameObject.SetActive(false);
		MenuModel				.SetActive(false);
		SelectCostumeModel		.SetActive(true);
		ShareButton				.SetActive(false);
		BackArrow				.SetActive( false );
		BackArrow2				.SetActive( true );
		NextArrow				.SetActive( true );
		
		// タイトル更新
		MenuTitle				.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_037)); 
		MenuTitle				.ActiveButton();
		// The title becomes a button that opens the costume list, and GoCostumeSelectMenu points
		// its title back here, so the two lists switch to each other.
		MenuTitle				.AddListener(delegate() { OnClickGotoCostumeSelectMenu(); } );
		
		// ウィンドウの制御用情報を取得
		CharInfoCharMax			= 0;
		// Counts every entry that is not -1. This total is used for the page count and is also the
		// denominator of the introduction screen's page text.
		for(int i=0; i<GlobalObject.gHoshikuiKindMax; i++)
		{
			if(GlobalObject.gGetHoshikui[i] != -1)
			{
				CharInfoCharMax++;
			}
		}
		
		ButtonListPage			= 1;
		// Rounds up so a partial page still counts. For example, 10 owned characters with
		// ButtonListPageNum 8 gives (10+7)/8 = 2 pages. With none owned, the result is 0, so the
		// page text reads " 1/ 0".
		ButtonListPageMax		= (CharInfoCharMax + ButtonListPageNum - 1) / ButtonListPageNum;	
		
		// 項目更新
		UpdateCharacterSelectMenu();
	}

	/// <summary>
	/// キャラクター選択画面の状態を更新する
	/// </summary>
	private void	UpdateCharacterSelectMenu()
	{
		int					item;
		int					Nest;
		int					i;
		
		// Gives the zero-based count of owned entries to skip. Page 2 with 8 per page skips 8
		// owned entries.
		item					= (ButtonListPage - 1) * ButtonListPageNum;

		// 最初のairaの取り出し
		i						= 0;
		// Walks the array and counts only entries that are not -1, stopping at the first entry
		// whose count equals item, so i ends as an array index. For example, with entries [-1, 2,
		// -1, 1, 3] and item 1, index 1 is count 0 and index 3 is count 1, so the loop stops with
		// i = 3.
		Nest					= 0;
		while(true)
		{
			if(GlobalObject.gGetHoshikui[i] != -1)
			{
				if(Nest == item)
					break;

				Nest++;
			}
			i++;
		}
	
		// pos holds the page's first array index so that each pass below can restart from it.
		int pos = i;

		//=======================================================
		// アイコン画像の張りつけ処理
		//=======================================================
		foreach(Image data in ListIconImage)
		{
			//-----------------------------------------------------
			//枠
			//-----------------------------------------------------
			if(data.name == "wrap")
			{
				// Each "wrap" image in ListIconImage takes the next entry that is not -1, and
				// slots past the end of the array are hidden. The CharaImg, MyFavaridStar and
				// CharaName passes walk the same entries from pos, so the n-th image of each name
				// shows the same character only while they appear in matching order.
				if(i >= GlobalObject.gHoshikuiKindMax)
				{
					data.gameObject.SetActive(false);
				}
				else
				{
					while(GlobalObject.gGetHoshikui[i] == -1)
					{
						i++;
						if(i >= GlobalObject.gHoshikuiKindMax)
						{
							break;
						}
					}

					// Values 2 and 3 get SelectMenuIcon. Any other value that is not -1 gets
					// NoSelectMenuButtonIcon.
					if(i >= GlobalObject.gHoshikuiKindMax)
					{
						data.gameObject.SetActive(false);
					}
					else if(GlobalObject.gGetHoshikui[i] == 2
					||		GlobalObject.gGetHoshikui[i] == 3)
					{
						data.gameObject.SetActive(true);
						data.sprite	= SelectMenuIcon;
					}
					else
					{
						data.gameObject.SetActive(true);
						data.sprite	= NoSelectMenuButtonIcon;
					}
				}
				// Moves past the entry just used, so the next wrap slot starts its search at the
				// following index.
				i++;
			}
		}

		//-----------------------------------------------------
		//CHARAイメージ
		//-----------------------------------------------------
		i = pos;
		foreach(Image data in ListIconImage)
		{
			// Only entries with value 2 or 3 show a portrait, taken from CharaSelectIcon at the
			// array index. Other entries hide the image.
			if(i < GlobalObject.gHoshikuiKindMax && data.name == "CharaImg")
			{
				while(GlobalObject.gGetHoshikui[i] == -1)
				{
					i++;
					if(i >= GlobalObject.gHoshikuiKindMax)
					{
						break;
					}
				}

				if(i >= GlobalObject.gHoshikuiKindMax)
				{
					data.gameObject.SetActive(false);
				}
				else if(GlobalObject.gGetHoshikui[i] == 2
				||		GlobalObject.gGetHoshikui[i] == 3)
				{
					data.gameObject.SetActive(true);
					data.sprite	= CharaSelectIcon[i];
				}
				else
				{
					data.gameObject.SetActive(false);
					data.sprite	= NoSelectMenuIcon;
				}
				i++;
			}
		}

		//-----------------------------------------------------
		//おきにいりマーク
		//-----------------------------------------------------
		i = pos;
		foreach(Image data in ListIconImage)
		{
			if(i < GlobalObject.gHoshikuiKindMax && data.name == "MyFavaridStar")
			{
				while(GlobalObject.gGetHoshikui[i] == -1)
				{
					i++;
					if(i >= GlobalObject.gHoshikuiKindMax)
					{
						break;
					}
				}
				
				if(i >= GlobalObject.gHoshikuiKindMax)
				{
					break;
				}
				
				// The favourite star is shown only for value 3.
				if(GlobalObject.gGetHoshikui[i] == 3)
				{
					data.gameObject.SetActive( true );
				}
				else
				{
					data.gameObject.SetActive( false );
				}
				
				i++;
			}
		}

		//=======================================================
		// テキスト情報の設定
		//=======================================================
		Text[] Items = ButtonListMenu.GetComponentsInChildren<Text>();
		i = pos;
		foreach (var Item in Items)										// キャラクター名
		{
			if(i < GlobalObject.gHoshikuiKindMax && Item.name == "CharaName")
			{
				while(i < GlobalObject.gHoshikuiKindMax && GlobalObject.gGetHoshikui[i] == -1)
				{
					i++;
					if(i >= GlobalObject.gHoshikuiKindMax)
					{
						break;
					}

				}
				
				if(i >= GlobalObject.gHoshikuiKindMax)
				{
					break;
				}
				
				Item.text = GlobalObject.instance.HoshikuiName[i];
				i++;
			}
		}
		
		// PAGE数
		string pageNum = string.Format("{0,2}/{1,2}", ButtonListPage, ButtonListPageMax);
		MenuPageText.text = pageNum;
	}
	
	/// <summary>
	/// コスチューム選択メニュー
	/// </summary>
	public void GoCostumeSelectMenu()
	{
		// メニュー状態、アクティブ設定
		MenuMode				= EMenuMode.eMenuModeCostumeSelect;
		
		CharacterMenu			.SetActive(false);
		ButtonListMenu			.SetActive(true);
		CharaIntroMenu			.SetActive(false);
		AreaButton				.interactable = true;
		CharaButton				.interactable = true;
		if (GlobalObject.GetItemCount() > 0)
		{
			ItemButton			.interactable = true;
		}
		else
		{
			ItemButton			.interactable = false;
		}
		OptionButton			.interactable = true;
		ShopButton				.interactable = true;
		CostumeCastOffButton	.gameObject.SetActive(true);
		ShopItemSoldOutInst		.gameObject.SetActive(false);
		MenuModel				.SetActive(false);
		SelectCostumeModel		.SetActive(true);
		ShareButton				.SetActive(false);
		BackArrow				.SetActive( false );
		BackArrow2				.SetActive( true );
		NextArrow				.SetActive( true );
		
		// タイトル更新
		MenuTitle				.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_038)); 
		MenuTitle				.ActiveButton();
		// Clicking the title returns to the character list.
		MenuTitle				.AddListener(delegate() { OnClickGotoCharacterSelectMenu(); } );

		// ウィンドウの制御用情報を取得
		CosInfoCostumeMax		= 0;
		// Counts the costume entries that are not -1. The same rounded-up division as the
		// character list then gives the page count.
		for(int i=0; i<GlobalObject.gCostumeKindMax; i++)
		{
			if(GlobalObject.gGetCostume[i] != -1)
			{
				CosInfoCostumeMax++;
			}
		}

		ButtonListPage			= 1;
		ButtonListPageMax		= (CosInfoCostumeMax + ButtonListPageNum - 1) / ButtonListPageNum;
		
		// 項目更新
		UpdateCostumeSelectMenu();
	}

	/// <summary>
	/// コスチューム一覧画面の状態を更新する
	/// </summary>
	private void	UpdateCostumeSelectMenu()
	{
		int			item;
		int			Nest;
		int			i;
		
		item					= (ButtonListPage - 1) * ButtonListPageNum;

		// 最初のairaの取り出し
		i						= 0;
		Nest					= 0;
		// Uses the same search as the character list, applied to gGetCostume.
		while(true)
		{
			if(GlobalObject.gGetCostume[i] != -1)
			{
				if(Nest == item)
					break;

				Nest++;
			}
			i++;
		}
	
		int pos = i;
		
		//=======================================================
		// アイコン画像の張りつけ処理
		//=======================================================
		foreach(Image data in ListIconImage)
		{
			// Every MyFavaridStar image is hidden, because this screen sets no favourite state.
			if(data.name == "MyFavaridStar")
			{
				data.gameObject.SetActive(false);
			}
		}
		foreach(Image data in ListIconImage)
		{
			//-----------------------------------------------------
			//枠
			//-----------------------------------------------------
			if(data.name == "wrap")
			{
				if( i >= GlobalObject.gCostumeKindMax )
				{
					data.gameObject.SetActive(false);
				}
				else
				{
					while(GlobalObject.gGetCostume[i] == -1)
					{
						i++;
						if(i >= GlobalObject.gCostumeKindMax)
						{
							break;
						}
					}

					// Only value 2 gets SelectMenuIcon. Any other value that is not -1, including
					// 3, gets NoSelectMenuIcon.
					if(i >= GlobalObject.gCostumeKindMax)
					{
						data.gameObject.SetActive(false);
					}
					else if(GlobalObject.gGetCostume[i] == 2)
					{
						data.gameObject.SetActive(true);
						data.sprite	= SelectMenuIcon;
					}
					else
					{
						data.gameObject.SetActive(true);
						data.sprite	= NoSelectMenuIcon;
					}
				}
				i++;
			}
		}

		//-----------------------------------------------------
		//CHARAイメージ
		//-----------------------------------------------------
		i = pos;
		foreach(Image data in ListIconImage)
		{
			if(i < GlobalObject.gCostumeKindMax && data.name == "CharaImg")
			{
				while(GlobalObject.gGetCostume[i] == -1)
				{
					i++;
					if(i >= GlobalObject.gCostumeKindMax)
					{
						break;
					}
				}

				if(i >= GlobalObject.gCostumeKindMax)
				{
					data.gameObject.SetActive(false);
				}
				else if(GlobalObject.gGetCostume[i] == 2)
				{
					data.gameObject.SetActive(true);
					// The portrait comes from CostumeSelectIcon at the array index.
					data.sprite	= CostumeSelectIcon[i];
				}
				else
				{
					data.gameObject.SetActive(false);
					data.sprite	= NoSelectMenuIcon;
				}
				i++;
			}
		}

		//=======================================================
		// テキスト情報の設定
		//=======================================================
		Text[] Items = ButtonListMenu.GetComponentsInChildren<Text>();
		i					= pos;
		foreach (var Item in Items)										// キャラクター名
		{
			if(Item.name == "CharaName")
			{
				// Names are written only for value 2, and other entries get an empty string. Every
				// CharaName text advances i, whether or not a name was written.
				if(i < GlobalObject.gCostumeKindMax)
				{
					while(GlobalObject.gGetCostume[i] == -1)
					{
						i++;
						if(i >= GlobalObject.gCostumeKindMax)
						{
							break;
						}
					}

					if(i < GlobalObject.gCostumeKindMax)
					{
						if(GlobalObject.gGetCostume[i] == 2)
						{
							Item.text = GlobalObject.instance.CostumeName[i];
						}
						else
						{
							Item.text = string.Empty;
						}
					}
				}
				i++;
			}
		}

		// PAGE数
		string pageNum = string.Format("{0,2}/{1,2}", ButtonListPage, ButtonListPageMax);
		MenuPageText.text = pageNum;
	}
	
	/// <summary>
	/// キャラ紹介のボタンイベント 
	/// </summary>
	public void GoCharacterIntoroduction(int no)
	{
		// メニュー状態、アクティブ設定
		MenuMode				= EMenuMode.eMenuModeCharacterIntoroduce;

		CharacterMenu			.SetActive(false);
		ButtonListMenu			.SetActive(false);
		CharaIntroMenu			.SetActive(true);
		AreaButton				.interactable = true;
		CharaButton				.interactable = true;
		if (GlobalObject.GetItemCount() > 0)
		{
			ItemButton			.interactable = true;
		}
		else
		{
			ItemButton			.interactable = false;
		}
		OptionButton			.interactable = true;
		ShopButton				.interactable = true;
		CostumeCastOffButton	.gameObject.SetActive(false);
		ShopItemSoldOutInst		.gameObject.SetActive(false);
		MenuModel				.SetActive(false);
		SelectCostumeModel		.SetActive(true);
		ShareButton				.SetActive(false);
		BackArrow				.SetActive( false );
		BackArrow2				.SetActive( true );
		NextArrow				.SetActive( true );

		// タイトル更新
		MenuTitle				.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_016)); 
		MenuTitle				.ActiveButton();
		MenuTitle				.AddListener(delegate() { OnClickGotoCostumeSelectMenu(); } );
		
		// no is the slot on the current page, so item is the entry's overall position among
		// entries that are not -1. For example, page 2 with 8 per page and slot 3 gives item 11,
		// the twelfth listed character. The loop then turns that position into its array index.
		int		item			= (ButtonListPage - 1) * ButtonListPageNum + no;
		int		Nest			= 0;
		int	i					= 0;
		while(true)
		{
			if(GlobalObject.gGetHoshikui[i] != -1)
			{
				if(Nest == item)
					break;

				Nest++;
			}
			i++;
		}
		
		UpdateCharacterIntoroduction(i);
	}

	/// <summary>キャラ紹介画面を更新する</summary>
	private void	UpdateCharacterIntoroduction(int no)
	{
		// urkNum counts the -1 entries before no, which turns the array index into a 1-based list
		// position. With entries [-1, 2, -1, 3] and no 3, urkNum is 2, so the page text shows "
		// 2/" followed by CharInfoCharMax.
		int urkNum = 0;
		for(int i=0;i<no;i++)
		{
			if(GlobalObject.gGetHoshikui[i] == -1)
			{
				urkNum++;
			}
		}
		
		this.selectHoshikui = no;
		CharInfoPageText.text		= string.Format("{0,2}/{1,2}", no + 1 - urkNum, CharInfoCharMax);
		CharInfoNameText.text		= GlobalObject.instance.HoshikuiName[no];
		// Images are hidden by setting alpha to 0, not by deactivating them.
		// GetComponentsInChildren<Image>() skips inactive objects, so a deactivated image would
		// not be found on a later call.
		Image[] Items				= CharaIntroMenu.GetComponentsInChildren<Image>();

		// 未選択状態ならアンロック条件を表示する
		if(GlobalObject.gGetHoshikui[no] == 2
		||	GlobalObject.gGetHoshikui[no] == 3)
		{
			// 選択済み
			CharaIntroMenuButton		.SetActive(true);
			foreach (var Item in Items)
			{
				if(Item.name == "Chara")
				{
					Item.sprite			= SelectMenuIcon;
				}

				if(Item.name == "Dummy_Chara" || Item.name == "BackGround")
				{
					Item.sprite				= CharaSelectIcon[no];
					Color	col = new Color(1f, 1f, 1f, 1f);
					Item.color = col;
				}


				// The star is opaque only for value 3 and transparent for value 2.
				if(Item.name == "CharaSelectInfoStar")
				{
					if(GlobalObject.gGetHoshikui[no] == 3)
					{
						Color	col = new Color(1f, 1f, 1f, 1f);
						Item.color = col;
					}
					else
					{
						Color	col = new Color(1f, 1f, 1f, 0f);
						Item.color = col;
					}
				}
			}
			
			// 説明文をそのまま表示できんので改行を組み込む・・
			string[]	text = GlobalObject.instance.HoshikuiDesc[no].Split(' ');
			CharInfoDescText.text = string.Empty;
			foreach(var data in text)
			{
				CharInfoDescText.text += data + "\n";
			}
		}
		else
		{
			// Locked entries hide the introduction button and show no portrait. The description
			// then explains how to get the character.
			CharaIntroMenuButton		.SetActive(false);
			foreach (var Item in Items)
			{
				if(Item.name == "Chara")
				{
					Item.sprite			= NoSelectMenuIcon;
				}

				if(Item.name == "Dummy_Chara" || Item.name == "BackGround")
				{
					Color	col = new Color(1f, 1f, 1f, 0f);
					Item.color = col;
				}

				if(Item.name == "CharaSelectInfoStar")
				{
					Color	col = new Color(1f, 1f, 1f, 0f);
					Item.color = col;
				}
			}
			
			// Value 1 shows TEXT_040. Any other locked value shows an unlock condition.
			if(GlobalObject.gGetHoshikui[no] == 1)
			{
				CharInfoDescText.text = SystemText.instance.GetText(SystemText.ID.TEXT_040);
			}
			else
			{
				CharInfoDescText.text = SystemText.instance.GetText(SystemText.ID.TEXT_041);

				// cnt is the 1-based position within the condition list, and it is formatted into
				// the message. For example, if HoshikuiGetConditionsAriaUnlock holds [5, 3] and no
				// is 2, the second element matches, so "2" goes into TEXT_042. If neither list
				// matches, the TEXT_041 text remains.
				int	cnt = 1;
				foreach(var check in GlobalObject.instance.HoshikuiGetConditionsAriaUnlock)
				{
					// AriaUnlockの値は1はじまりなので-1で取り出し
					if(check - 1 == no)
					{
						string jid = cnt.ToString();
						CharInfoDescText.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_042), jid);
						break;
					}
					cnt++;
				}
				
				// The clear-condition search runs after the unlock search, so when both lists name
				// this character, the TEXT_043 message replaces the TEXT_042 one.
				cnt = 1;
				foreach(var check in GlobalObject.instance.HoshikuiGetConditionsAriaClear)
				{
					// AriaClearの値は1はじまりなので-1で取り出し
					if(check - 1 == no)
					{
						string jid = cnt.ToString();
						CharInfoDescText.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_043), jid);
						break;
					}
					cnt++;
				}
			}
		}
	}
	
	/// <summary>
	/// アイテムウィンドウボタンイベント 
	/// </summary>
	public void GoItemMenu()
	{
		// メニュー状態、アクティブ設定
		MenuMode				= EMenuMode.eMenuModeItemMenu;

		// Unlike the list screens, this method sets the active state of every menu panel listed
		// here, so the item list is the only content left showing.
		MainMenu				.SetActive(true);
		Header					.SetActive(true);
		Contents				.SetActive(true);
		rightArea				.SetActive(false);
		ButtonListMenu			.SetActive(false);
		CharaIntroMenu			.SetActive(false);
		AreaSelect				.SetActive(false);
		StageSelect				.SetActive(false);
		CharacterMenu			.SetActive(false);
		ItemMenu				.SetActive(true);
		PopupWindowMenu			.SetActive(false);
		PurchaseCostumeWindowMenu.SetActive(false);
		shopMenuObj				.SetActive(false);
		OptionMenu				.SetActive(false);
		ProfileMenu				.SetActive(false);
		PlayingMenu				.SetActive(false);
		SoundSettingMenu		.SetActive(false);
		CreditsMenuInst			.gameObject.SetActive(false);
		NewsMenuInst			.gameObject.SetActive(false);
		TradeLawMenuInst		.gameObject.SetActive(false);
		PushNoticeMenuInst		.gameObject.SetActive(false);
		ClearPresentMenuInst	.gameObject.SetActive(false);
		UpdateInformationInst	.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);

		// Destroys any open common window and clears IsCommonWindow so that the flag matches.
		if(CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy (CommonWindowInst.gameObject);
		}

		MenuModel				.SetActive(true);
		SelectCostumeModel		.SetActive(false);
		JewelObj				.SetActive(false);
		AreaButton				.interactable = true;
		CharaButton				.interactable = true;
		ItemButton				.interactable = false;
		OptionButton			.interactable = true;
		ShopButton				.interactable = true;
		CostumeCastOffButton	.gameObject.SetActive(false);
		ShopItemSoldOutInst		.gameObject.SetActive(false);
		ShareButton				.SetActive(false);
		BackArrow				.SetActive( true );
		BackArrow2				.SetActive( false );
		NextArrow				.SetActive( true );
		
		// タイトル更新
		MenuTitle				.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_017));
		MenuTitle				.ActiveNormal();
		
		// Leftover StageStars objects and every ScrollPanel-tagged object are destroyed before the
		// rows are rebuilt. This matters because ExecuteItemUsing calls this method again after
		// each use or cancel.
		GameObject[] Stars		= GameObject.FindGameObjectsWithTag("StageStars");
		foreach (var Star in Stars)
		{
			Destroy(Star);
		}
		
		// アイテムをスクロールに貼り付ける。
		GameObject[] Points		= GameObject.FindGameObjectsWithTag("ScrollPanel");
		foreach (var point in Points)
		{
			Destroy(point);
		}

		GlobalObject.SortItemAmount();
		
		for (int i = 0; i < GlobalObject.instance.ItemIDMax - 1; ++i)			// 存在しないアイテムは除外
		{
			// Only kinds with a positive amount get a row. i is the 0-based kind index, used for
			// the icon, name, description and count.
			if(GlobalObject.gItemAmount[i] > 0)
			{
				// リストのアイテムを構築
				RectTransform		MenuPoint	= Instantiate(ScollItemNode);
	            MenuPoint				.SetParent(MenuContent, false);
				RectTransform[] Conts			= MenuPoint.GetComponentsInChildren<RectTransform>();
				foreach (var Cont in Conts)
				{
					// The row prefab holds several layouts, and only the Item layout is left
					// active.
					if(Cont.gameObject.name == "Event" 
					|| Cont.gameObject.name == "Area"
					|| Cont.gameObject.name == "Shop"
					|| Cont.gameObject.name == "Shop_Costume")
					{
						Cont.gameObject.SetActive(false);
					}
					else if(Cont.gameObject.name == "Item")
					{
						Cont.gameObject.SetActive(true);
					}
				}
				
				Image[]	Images			= MenuPoint.GetComponentsInChildren<Image>();
				foreach(var Image in Images)
				{
					if(Image.gameObject.name == "ItemImage")
					{
						Image.sprite		= ItemSelectIcon[i];
					}
				}
				
				Text[] Texts			= MenuPoint.GetComponentsInChildren<Text>();
				foreach(var Text in Texts)
				{
					if(Text.gameObject.name == "ItemName")							// アイテム名
					{
						Text.text = GlobalObject.instance.ItemName[i];
					}
					if(Text.gameObject.name == "Commentary")						// 説明
					{
						Text.text = GlobalObject.instance.ItemDesc[i];
					}
					if(Text.gameObject.name == "PanelCount")						// 個数
					{
						Text.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_044), GlobalObject.gItemAmount[i]);
					}
				}

				// item is a fresh copy for each iteration. If the delegate captured i, every row
				// would share the single loop variable and see its final value.
				int			 item			= i;
				UnityAction callback		= delegate { ConfirmItemUsing(item);};
				Button		 button			= MenuPoint.GetComponentInChildren<Button>();
				button.             onClick.AddListener(callback);
			}
		}

		// 最初に利用するときは、アイテム画面のチュートリアルを表示する
		if(GlobalObject.GetFlag(3) == 0 && GlobalObject.GetItemCount() > 0 && GlobalObject.instance.bIsWindow == false)
		{
			TutorialFirstItemInst = Instantiate(TutorialFirstItem);
			TutorialFirstItemInst		.SetParent(CanvasRoot, false);
			TutorialFirstItemInst.gameObject.SetActive(true);
			GlobalObject.SetFlag(3, 1);
		}
	}
	
	/// <summary>
	/// アイテム使用前の確認画面
	/// </summary>
	public void ConfirmItemUsing(int id)
	{
		// Inventory slots hold 1-based kind ids, so the 0-based kind index id is matched as id +
		// 1. p ends as the first slot holding that kind.
		int		p	= 0;
		for(; p<GlobalObject.gItemInventoryMax; p++)
		{
			if(GlobalObject.gItemInventory[p] == (id + 1) )
			{
				break;
			}
		}
		
		SoundManager.instance.PlaySE(0);
		
		Debug.Log("Item using " + p);
		PopupWindowMenu			.SetActive(true);
		PurchaseCostumeWindowMenu.SetActive(false);
		PopupWinButtonOK		.interactable = true;
		// OK applies the item in slot p, and CANCEL passes -1. ExecuteItemUsing removes both
		// handlers, so the listeners added by the next confirmation do not stack on these.
		PopupWinButtonOK		.onClick.AddListener(() => { ExecuteItemUsing(p);} );
		PopupWinButtonCANCEL	.onClick.AddListener(() => { ExecuteItemUsing(-1);} );
		// Subtracting 1 turns the stored 1-based id back into an index into ItemName.
		PopupWinMessage			.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_045), GlobalObject.instance.ItemName[GlobalObject.gItemInventory[p] - 1]);
	}

	/// <summary>
	/// 実際に使用するアイテム情報を変化させる。
	/// [in] n			変化させるアイテムのインデックス
	/// </summary>
	public void ExecuteItemUsing(int n)
	{
		// CANCELを押下
		if(n == -1)
		{
			SoundManager.instance.PlaySE(2);
		}
		else
		{
			SoundManager.instance.PlaySE(0);
		}
		
		Debug.Log("Item use ID " + n);
		// リスナーを廃棄しておく、
		PopupWinButtonOK		.onClick.RemoveAllListeners();
		PopupWinButtonCANCEL	.onClick.RemoveAllListeners();
		// ポップウインドウ畳む
		PopupWindowMenu			.SetActive(false);
		PurchaseCostumeWindowMenu.SetActive(false);
		
		// OKを押下
		if(n != -1 && GlobalObject.gItemInventory[n] != 0)
		{
			int		itemid	= GlobalObject.gItemInventory[n];
			
			// ビンの場合はスタミナMaxを回復
			if(itemid == GlobalObject.instance.ItemBottleID)
			{
				// The bottle raises gStaminaMax first, then adds the same power to current stamina
				// only if it is below the new maximum. Like ItemName, ItemPower is indexed by id -
				// 1.
				GlobalObject.gStaminaMax	+= GlobalObject.instance.ItemPower[itemid - 1];
			
				// スタミナが最大値を上回っていなければ
				if(GlobalObject.gStamina < GlobalObject.gStaminaMax)
				{
					GlobalObject.GainStamina(GlobalObject.instance.ItemPower[itemid - 1]);
				}
			}
			else if(itemid == GlobalObject.instance.ItemAdRemoveID)
			{
				// 広告削除
				GlobalObject.SetFlag(19, 1);
			}
			// クッキーはスタミナ増大ができない時、利用できない
			else if(itemid >= GlobalObject.instance.ItemCookieID)
			{
				// The bottle and ad-removal ids are checked before this range test, so they never
				// reach it. A cookie applies only while the current item bonus is 0 or less.
				// Otherwise a warning plays, the list is rebuilt, and the early return keeps the
				// cookie in its slot.
				if(GlobalObject.GetHoshiBonusByItem() <= 0)
				{
					// アイテムボーナスとして加算(初代ボーナスとは違う)
					GlobalObject.SetHoshiBonusByItem(GlobalObject.instance.ItemPower[itemid - 1]);
				}
				else
				{
					StartCoroutine(TutorialUseCookieWarning());
					GoItemMenu();
					return;
				}
			}
			else
			{
				Debug.Log("Item use KIND " + itemid);
				
				// ボンド！！
				GlobalObject.GainStamina(GlobalObject.instance.ItemPower[itemid - 1]);
			}
			// アイテム減少
			GlobalObject.gItemInventory[n] = 0;
			// The used slot is zeroed and the game is saved before the list is rebuilt, so the new
			// list and the saved data both show the use.
			GlobalObject.instance.SaveGameData();
		}
		
		// A cancel also ends here, which redraws the list.
		GoItemMenu();
	}

	/// <summary>
	/// オプションウィンドウボタンイベント
	/// </summary>
	public void GoOptionMenu()
	{
		// メニュー状態、アクティブ設定
		MenuMode				= EMenuMode.eMenuModeOptionMenu;

		MainMenu				.SetActive(true);
		Header					.SetActive(true);
		Contents				.SetActive(true);
		rightArea				.SetActive(false);
		ButtonListMenu			.SetActive(false);
		CharaIntroMenu			.SetActive(false);
		AreaSelect				.SetActive(false);
		StageSelect				.SetActive(false);
		CharacterMenu			.SetActive(false);
		ItemMenu				.SetActive(false);
		shopMenuObj				.SetActive(false);
		OptionMenu				.SetActive(true);
		ProfileMenu				.SetActive(false);
		PlayingMenu				.SetActive(false);
		SoundSettingMenu		.SetActive(false);
		CreditsMenuInst			.gameObject.SetActive(false);
		NewsMenuInst			.gameObject.SetActive(false);
		TradeLawMenuInst		.gameObject.SetActive(false);
		PushNoticeMenuInst		.gameObject.SetActive(false);
		ClearPresentMenuInst	.gameObject.SetActive(false);
		UpdateInformationInst	.gameObject.SetActive(false);
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		
		if(CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy (CommonWindowInst.gameObject);
		}

		MenuModel				.SetActive(true);
		SelectCostumeModel		.SetActive(false);
		AreaButton				.interactable = true;
		CharaButton				.interactable = true;
		if (GlobalObject.GetItemCount() > 0)
		{
			ItemButton			.interactable = true;
		}
		else
		{
			ItemButton			.interactable = false;
		}
		// The option tab is made non-interactive while it is the current screen, as the item tab
		// is in GoItemMenu.
		OptionButton			.interactable = false;
		ShopButton				.interactable = true;
		CostumeCastOffButton	.gameObject.SetActive(false);
		ShopItemSoldOutInst		.gameObject.SetActive(false);
		ShareButton				.SetActive(false);
		BackArrow				.SetActive( false );
		BackArrow2				.SetActive( false );
		NextArrow				.SetActive( false );
		JewelObj				.SetActive(false);
		
		// タイトル更新
		MenuTitle				.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_018));
		MenuTitle				.ActiveNormal();
		
		GameObject[] Stars		= GameObject.FindGameObjectsWithTag("StageStars");
		foreach (var Star in Stars)
		{
			Destroy(Star);
		}
		
		// The restore-purchase button is always hidden here. The present button is shown when any
		// of the five flags is above 0, and otherwise keeps its current state.
		RestorePerchasingButton		.gameObject.SetActive( false );
		if(GlobalObject.GetFlag(FlagMemory.eClear1st4AriaAnd12) > 0 || GlobalObject.GetFlag(FlagMemory.eGetHoshikuiPlayFatigues) > 0
		|| GlobalObject.GetFlag(FlagMemory.eGetHoshikuiPlayThanks) > 0 || GlobalObject.GetFlag(FlagMemory.eGetHoshikuiSugarCoated) > 0
		|| GlobalObject.GetFlag(FlagMemory.eGetHoshikuiChocolate) > 0)
		{
			PresentMenuButton			.gameObject.SetActive( true );
		}
		
		// OtherTopWnd.UpdateBG runs last, after OptionMenu has been activated.
		OptionMenu				.GetComponent<OtherTopWnd>().UpdateBG();
	}
}
