/*
 * Builds the menu's shop screens: a shop hub plus character, item, costume and jewel pages. Each
 * Go method sets MenuMode, switches panels and header buttons to a fixed layout and sets the title
 * text. The sub-shop pages also turn the title into a button that moves to another shop page, then
 * call an Update method to rebuild the scrolling list. Each Update method destroys the rows tagged
 * ScrollPanel and clones a row template under MenuContent for each entry. It shows the template's
 * section for that shop, fills it from GlobalObject arrays and attaches a buy handler that carries
 * the entry's index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public partial class MenuControl : MonoBehaviour
{
	/// <summary>
	/// Shows the shop hub. Unlike the sub-shop pages, it keeps rightArea visible, leaves the title
	/// as plain text (ActiveNormal, no listener) and builds no scroll list.
	/// </summary>
	public void GoShopMenu()
	{
		this.MenuMode = MenuControl.EMenuMode.eMenuModeShopMenu;
		this.MainMenu.SetActive(true);
		this.Header.SetActive(true);
		this.Contents.SetActive(true);
        rightArea.SetActive (true);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(false);
        this.shopMenuObj.SetActive(true);
		this.OptionMenu.SetActive(false);
		this.ProfileMenu.SetActive(false);
		this.PlayingMenu.SetActive(false);
		this.SoundSettingMenu.SetActive(false);
		this.CreditsMenuInst.gameObject.SetActive(false);
		this.NewsMenuInst.gameObject.SetActive(false);
		this.TradeLawMenuInst.gameObject.SetActive(false);
		this.PushNoticeMenuInst.gameObject.SetActive(false);
		this.ClearPresentMenuInst.gameObject.SetActive(false);
		this.UpdateInformationInst.gameObject.SetActive(false);
		this.RestorePerchasingMenuInst.gameObject.SetActive(false);
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);
		this.JewelObj.SetActive(false);
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		// The item button is only clickable when GlobalObject reports at least one item; a count
		// of zero disables it.
		if (GlobalObject.GetItemCount() > 0)
		{
			this.ItemButton.interactable = true;
		}
		else
		{
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
        // The shop button is disabled only on the hub itself; every sub-shop page re-enables it so
        // the player can return here.
        this.ShopButton.interactable = false;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
        this.BackArrow.SetActive(false);
        this.BackArrow2.SetActive(false);
        this.NextArrow.SetActive(false);
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_019));
		this.MenuTitle.ActiveNormal();
		// Star markers tagged StageStars may be left over from the stage view. They are destroyed
		// so they don't show over the shop.
		GameObject[] stageStars = GameObject.FindGameObjectsWithTag("StageStars");
		for (int i = 0; i < stageStars.Length; i++)
		{
			UnityEngine.Object.Destroy(stageStars[i]);
		}
		// The first-shop tutorial shows only when flag 4 is still 0 and bIsWindow is false.
		// Setting flag 4 to 1 straight after makes it one-shot across all shop pages, since the
		// hub, character, item and costume pages test the same flag. Parenting with
		// worldPositionStays false keeps the overlay's own layout under CanvasRoot.
		if (GlobalObject.GetFlag(4) == 0 && !GlobalObject.instance.bIsWindow)
		{
			this.TutorialFirstShopInst = UnityEngine.Object.Instantiate(this.TutorialFirstShop);
			this.TutorialFirstShopInst.SetParent(this.CanvasRoot, false);
			this.TutorialFirstShopInst.gameObject.SetActive(true);
			GlobalObject.SetFlag(4, 1);
		}
	}

	/// <summary>
	/// Shows the character shop page. Its title button leads to the item shop; the item title leads
	/// to costumes and the costume title leads back here, so the three pages form a cycle.
	/// </summary>
	public void GoCharacterShop()
	{
        this.MenuMode = MenuControl.EMenuMode.eMenuModeShopCharacter;
        this.MainMenu.SetActive(true);
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        this.rightArea.SetActive (false);
        this.ButtonListMenu.SetActive(false);
        this.CharaIntroMenu.SetActive(false);
        this.AreaSelect.SetActive(false);
        this.StageSelect.SetActive(false);
        this.CharacterMenu.SetActive(false);
        this.ItemMenu.SetActive(true);
        this.PopupWindowMenu.SetActive(false);
        this.PurchaseCostumeWindowMenu.SetActive(false);
        this.shopMenuObj.SetActive(false);
        this.OptionMenu.SetActive(false);
        this.MenuModel.SetActive(true);
        this.SelectCostumeModel.SetActive(false);
        this.AreaButton.interactable = true;
        this.CharaButton.interactable = true;
        if (GlobalObject.GetItemCount() > 0)
        {
            this.ItemButton.interactable = true;
        }
        else
        {
            this.ItemButton.interactable = false;
        }
        this.OptionButton.interactable = true;
        this.ShopButton.interactable = true;
        this.CostumeCastOffButton.gameObject.SetActive(false);
        this.ShopItemSoldOutInst.gameObject.SetActive(false);
        this.ShareButton.SetActive(false);
        this.BackArrow.SetActive(true);
        this.BackArrow2.SetActive(false);
        this.NextArrow.SetActive(true);
        this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_020));
        this.MenuTitle.ActiveButton();
        this.MenuTitle.AddListener(delegate
        {
            this.OnClickGotoItemShopMenu();
        });
        // The list is rebuilt from scratch each time this page opens, so rows reflect the current
        // acquisition flags and prices.
        this.UpdateShopHoshikui();
        if (GlobalObject.GetFlag(4) == 0 && !GlobalObject.instance.bIsWindow)
        {
            this.TutorialFirstShopInst = UnityEngine.Object.Instantiate(this.TutorialFirstShop);
            this.TutorialFirstShopInst.SetParent(this.CanvasRoot, false);
            this.TutorialFirstShopInst.gameObject.SetActive(true);
            GlobalObject.SetFlag(4, 1);
        }                
	}

    /// <summary>
    /// Rebuilds the character list. It first builds a display order of kind indexes: for each area
    /// condition, from the last to the first, it adds the position in HoshikuiResID of the unlock
    /// id, then of the clear id. Ids not found in HoshikuiResID are skipped, and any kind not yet
    /// placed is appended in ascending order. Example: ResID {10,11,12,13}, Unlock {11,12}, Clear
    /// {13,99} gives j=1 → [2], j=0 → [2,1,3], then the fill pass gives [2,1,3,0].
    /// </summary>
    public void UpdateShopHoshikui()
    {
        // Old rows are found by their ScrollPanel tag. The search runs before any new row is
        // cloned, so the fresh rows are never caught by it.
        GameObject[] oldRows = GameObject.FindGameObjectsWithTag("ScrollPanel");
        for (int i = 0; i < oldRows.Length; i++)
        {
            UnityEngine.Object.Destroy(oldRows[i]);
        }
        List<int> order = new List<int>();
        List<int> resIds = new List<int>();
        resIds.AddRange(GlobalObject.instance.HoshikuiResID);
        for (int j = GlobalObject.instance.HoshikuiGetConditionsAriaUnlock.Length - 1; j >= 0; j--)
        {
            // FindIndex runs immediately, so capturing the loop variable j in the lambda reads the
            // current area each time.
            int position = resIds.FindIndex((int id) => id == GlobalObject.instance.HoshikuiGetConditionsAriaUnlock[j]);
            if (position >= 0)
            {
                order.Add(position);
            }
            position = resIds.FindIndex((int id) => id == GlobalObject.instance.HoshikuiGetConditionsAriaClear[j]);
            if (position >= 0)
            {
                order.Add(position);
            }
        }
        
        // Appends every kind index from 0 up to gHoshikuiKindMax-1 that no condition has placed,
        // so each kind appears in the order.
        for (int k = 0; k < GlobalObject.gHoshikuiKindMax; k++)
        {
            int orderIndex = order.FindIndex((int pos) => pos == k);
            if (orderIndex == -1)
            {
                order.Add(k);
            }
        }
        int rowCount = 0;
        // Reads the first gHoshikuiKindMax entries of the order. A row is created only when
        // gGetHoshikui for that kind equals 1; rowCount counts those rows for the sold-out check
        // at the end.
        for (int l = 0; l < GlobalObject.gHoshikuiKindMax; l++)
        {
            int hoshikui = order[l];
            if (GlobalObject.gGetHoshikui[hoshikui] == 1)
            {
                RectTransform rectTransform = UnityEngine.Object.Instantiate(this.ScollItemNode);
                rectTransform.SetParent(this.MenuContent, false);
                rowCount++;
                // The template holds sections for several list types. The Event, Area, Item and
                // Shop sections are hidden and Shop_Costume is shown, so the character shop reuses
                // the costume layout.
                RectTransform[] children = rectTransform.GetComponentsInChildren<RectTransform>();
                for (int m = 0; m < children.Length; m++)
                {
                    RectTransform child = children[m];
                    if (child.gameObject.name == "Event" || child.gameObject.name == "Area" || child.gameObject.name == "Item" || child.gameObject.name == "Shop")
                    {
                        child.gameObject.SetActive(false);
                    }
                    else if(child.gameObject.name == "Shop_Costume")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                // The image and text lookups run after the sections are switched.
                // GetComponentsInChildren without includeInactive skips inactive objects, so only
                // parts under still-active sections are filled.
                Image[] images = rectTransform.GetComponentsInChildren<Image>();
                for (int n = 0; n < images.Length; n++)
                {
                    Image image = images[n];
                    if (image.gameObject.name == "Shop_Costume_Image")
                    {
                        // The sprite is picked by the kind index hoshikui, not by the row's
                        // position on screen, so icons follow the reordered list.
                        image.sprite = this.CharaSelectIcon[hoshikui];
                    }
                    if (image.gameObject.name == "PanelCountBG")
                    {
                        image.gameObject.SetActive(false);
                    }
                }
                Text[] texts = rectTransform.GetComponentsInChildren<Text>();
                for (int textIndex = 0; textIndex < texts.Length; textIndex++)
                {
                    Text text = texts[textIndex];
                    if (text.gameObject.name == "Shop_Costume_Name")
                    {
                        text.text = GlobalObject.instance.HoshikuiName[hoshikui];
                    }
                    if (text.gameObject.name == "Shop_Costume_Star")
                    {
                        text.text = GlobalObject.instance.HoshikuiStarPrice[hoshikui].ToString();
                    }
                    if (text.gameObject.name == "Shop_Costume_Money")
                    {
                        // A money price above zero is shown through the TEXT_046 format string. A
                        // price of zero leaves the field empty, so only the star price is shown.
                        if (GlobalObject.instance.HoshikuiMoneyPrice[hoshikui] > 0)
                        {
                            text.text = string.Format(SystemText.instance.GetText (SystemText.ID.TEXT_046), GlobalObject.instance.HoshikuiMoneyPrice [hoshikui]);
                        }
                        else
                        {
                            text.text = string.Empty;
                        }
                    }
                    if (text.gameObject.name == "Shop_Costume_Jewel")
                    {
                        text.gameObject.SetActive(false);
                    }
                }
                // The first active Button in the row gets the handler. hoshikui is declared inside
                // the loop body, so each closure keeps its own kind index.
                Button buyButton = rectTransform.GetComponentInChildren<Button>();
                buyButton.onClick.AddListener(delegate
                {
                    this.ConfirmHoshikuiBuying(hoshikui);
                });

            }
        }

        // If no kind has its flag set to 1, nothing was added and the sold-out panel is shown
        // instead of an empty list.
        if (rowCount == 0)
        {
            this.ShopItemSoldOutInst.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Shows the item shop page and sends its title button on to the costume shop. It also hides
	/// PurchaseWindowMenu and JewelObj and clears any StageStars markers before building the list.
	/// </summary>
	public void GoItemShop()
	{
        this.MenuMode = MenuControl.EMenuMode.eMenuModeShopItem;
        this.MainMenu.SetActive(true);
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        this.rightArea.SetActive (false);
        this.ButtonListMenu.SetActive(false);
        this.CharaIntroMenu.SetActive(false);
        this.AreaSelect.SetActive(false);
        this.StageSelect.SetActive(false);
        this.CharacterMenu.SetActive(false);
        this.ItemMenu.SetActive(true);
        this.PopupWindowMenu.SetActive(false);
        this.PurchaseCostumeWindowMenu.SetActive(false);
        this.PurchaseWindowMenu.SetActive(false);
        this.shopMenuObj.SetActive(false);
        this.OptionMenu.SetActive(false);
        this.MenuModel.SetActive(true);
        this.SelectCostumeModel.SetActive(false);
        this.AreaButton.interactable = true;
        this.CharaButton.interactable = true;
        if (GlobalObject.GetItemCount() > 0)
        {
            this.ItemButton.interactable = true;
        }
        else
        {
            this.ItemButton.interactable = false;
        }
        this.OptionButton.interactable = true;
        this.ShopButton.interactable = true;
        this.CostumeCastOffButton.gameObject.SetActive(false);
        this.ShopItemSoldOutInst.gameObject.SetActive(false);
        this.ShareButton.SetActive(false);
        this.BackArrow.SetActive(true);
        this.BackArrow2.SetActive(false);
        this.NextArrow.SetActive(true);
        this.JewelObj.SetActive(false);
        this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_021));
        this.MenuTitle.ActiveButton();
        this.MenuTitle.AddListener(delegate
            {
                this.OnClickGotoCostumeShopMenu();
            });
        GameObject[] stageStars = GameObject.FindGameObjectsWithTag("StageStars");
        for (int i = 0; i < stageStars.Length; i++)
        {
            UnityEngine.Object.Destroy(stageStars[i]);
        }

		this.UpdateShopItem();
		if (GlobalObject.GetFlag(4) == 0 && !GlobalObject.instance.bIsWindow)
		{
			this.TutorialFirstShopInst = UnityEngine.Object.Instantiate(this.TutorialFirstShop);
			this.TutorialFirstShopInst.SetParent(this.CanvasRoot, false);
			this.TutorialFirstShopInst.gameObject.SetActive(true);
			GlobalObject.SetFlag(4, 1);
		}
	}

	/// <summary>
	/// Rebuilds the item list. It first scans the inventory to derive two limits: maxStamina starts
	/// at GainStaminaMax() and gains 3 for each bottle held, and adRemoveBuyCount counts the
	/// ad-remove items held. Items with a price of 0 get no row, and the buy buttons for bottles
	/// and ad removal may be disabled by these limits.
	/// </summary>
	public void UpdateShopItem()
	{
		GameObject[] oldRows = GameObject.FindGameObjectsWithTag("ScrollPanel");
		for (int i = 0; i < oldRows.Length; i++)
		{
			UnityEngine.Object.Destroy(oldRows[i]);
		}
		int maxStamina = GlobalObject.GainStaminaMax();
		int adRemoveBuyCount = 0;
		for (int i = 0; i < GlobalObject.gItemInventoryMax; i++)
		{
			if (GlobalObject.gItemInventory[i] == GlobalObject.instance.ItemBottleID)
			{
				// Example: GainStaminaMax() of 990 with two bottles gives 996, which keeps the
				// bottle purchasable. A third bottle gives 999 and disables its button below.
				maxStamina += 3;
			}
			if (GlobalObject.gItemInventory[i] == GlobalObject.instance.ItemAdRemoveID)
			{
				adRemoveBuyCount++;
			}
		}
		
		// The loop stops one short of ItemIDMax - 1. With ItemIDMax of 5, j runs over 0 to 3. j
		// indexes the item arrays and icons directly.
		for (int j = 0; j < (int)(GlobalObject.instance.ItemIDMax - 1); j++)
		{
			if (GlobalObject.instance.ItemPrice[j] != 0)
			{
				RectTransform rectTransform = UnityEngine.Object.Instantiate(this.ScollItemNode);
				rectTransform.SetParent(this.MenuContent, false);
				RectTransform[] children = rectTransform.GetComponentsInChildren<RectTransform>();
				for (int k = 0; k < children.Length; k++)
				{
					RectTransform child = children[k];
					if (child.gameObject.name == "Event" || child.gameObject.name == "Area" || child.gameObject.name == "Item" || child.gameObject.name == "Shop_Costume")
					{
						child.gameObject.SetActive(false);
					}
					else if (child.gameObject.name == "Shop")
					{
						child.gameObject.SetActive(true);
					}
				}
				Image[] images = rectTransform.GetComponentsInChildren<Image>();
				for (int l = 0; l < images.Length; l++)
				{
					Image image = images[l];
					if (image.gameObject.name == "ShopItemImage")
					{
						// ItemSelectIcon, ItemName, ItemDesc and ItemPrice are all read with the
						// same index j, so they must share one order.
						image.sprite = this.ItemSelectIcon[j];
					}
					if (image.gameObject.name == "PanelCountBG")
					{
						image.gameObject.SetActive(false);
					}
					// The jewel mark and jewel text are hidden because item prices are shown in
					// money only here.
					if (image.gameObject.name == "JewelMark")
					{
						image.gameObject.SetActive(false);
					}
				}
				Text[] texts = rectTransform.GetComponentsInChildren<Text>();
				for (int m = 0; m < texts.Length; m++)
				{
					Text text = texts[m];
					if (text.gameObject.name == "ShopItemName")
					{
						text.text = GlobalObject.instance.ItemName[j];
					}
					if (text.gameObject.name == "ShopItemCommentary")
					{
						text.text = GlobalObject.instance.ItemDesc[j];
					}
					if (text.gameObject.name == "Money")
					{
						text.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_046), GlobalObject.instance.ItemPrice[j]);
					}
					if (text.gameObject.name == "Jewel")
					{
						text.gameObject.SetActive (false);
					}
				}
				// Item ids are compared as j + 1 against ItemBottleID and ItemAdRemoveID. The
				// bottle button is disabled once maxStamina exceeds 996. The ad-remove button is
				// disabled if one is already in the inventory or flag 19 is non-zero.
				if ((j == GlobalObject.instance.ItemBottleID - 1 && maxStamina > 996) || (j == GlobalObject.instance.ItemAdRemoveID - 1 && (adRemoveBuyCount > 0 || GlobalObject.GetFlag(19) != 0)))
				{
					Button component = rectTransform.GetComponentInChildren<Button>();
					// The bool cast uses Unity's object check, so a row without a Button is left
					// as is here.
					if ((bool)component)
					{
						component.interactable = false;
					}
				}
				// j is copied into a fresh local first. A for-loop variable is shared by all
				// closures, so capturing j directly would leave every button reading its final
				// value.
				int item = j;
				Button buyButton = rectTransform.GetComponentInChildren<Button>();
				buyButton.onClick.AddListener(delegate
				{
					this.ConfirmItemBuying(item);
				});
			}
		}
	
	}

	/// <summary>
	/// Shows the costume shop page and sends its title button on to the character shop, closing the
	/// cycle with the character and item pages.
	/// </summary>
	public void GoCostumeShop()
	{
		this.MenuMode = MenuControl.EMenuMode.eMenuModeShopCostume;
		this.MainMenu.SetActive(true);
		this.Header.SetActive(true);
		this.Contents.SetActive(true);
		this.rightArea.SetActive (false);
		this.ButtonListMenu.SetActive(false);
		this.CharaIntroMenu.SetActive(false);
		this.AreaSelect.SetActive(false);
		this.StageSelect.SetActive(false);
		this.CharacterMenu.SetActive(false);
		this.ItemMenu.SetActive(true);
		this.PopupWindowMenu.SetActive(false);
		this.PurchaseCostumeWindowMenu.SetActive(false);
		this.shopMenuObj.SetActive(false);
		this.OptionMenu.SetActive(false);
		this.MenuModel.SetActive(true);
		this.SelectCostumeModel.SetActive(false);
		this.AreaButton.interactable = true;
		this.CharaButton.interactable = true;
		if (GlobalObject.GetItemCount() > 0)
		{
			this.ItemButton.interactable = true;
		}
		else
		{
			this.ItemButton.interactable = false;
		}
		this.OptionButton.interactable = true;
		this.ShopButton.interactable = true;
		this.CostumeCastOffButton.gameObject.SetActive(false);
		this.ShopItemSoldOutInst.gameObject.SetActive(false);
		this.ShareButton.SetActive(false);
        this.BackArrow.SetActive(true);
        this.BackArrow2.SetActive(false);
        this.NextArrow.SetActive(true);
		this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_022));
		this.MenuTitle.ActiveButton();
        this.MenuTitle.AddListener(delegate
        {
            this.OnClickGotoCharacterShopMenu();
        });
		this.UpdateShopCostume();
		if (GlobalObject.GetFlag(4) == 0 && !GlobalObject.instance.bIsWindow)
		{
			this.TutorialFirstShopInst = UnityEngine.Object.Instantiate(this.TutorialFirstShop);
			this.TutorialFirstShopInst.SetParent(this.CanvasRoot, false);
			this.TutorialFirstShopInst.gameObject.SetActive(true);
			GlobalObject.SetFlag(4, 1);
		}
	}

	/// <summary>
	/// Rebuilds the costume list in the same way as the character list, keyed on CostumeSuitID and
	/// the half-clear and all-clear conditions. One difference: the fill pass walks kind indexes
	/// downward. Example: SuitID {20,21,22,23}, HalfClear {21}, AllClear {23} gives [1,3], then the
	/// fill pass adds 2 and 0 to give [1,3,2,0].
	/// </summary>
	public void UpdateShopCostume()
	{
		GameObject[] oldRows = GameObject.FindGameObjectsWithTag("ScrollPanel");
		for (int i = 0; i < oldRows.Length; i++)
		{
			UnityEngine.Object.Destroy(oldRows[i]);
		}
		List<int> order = new List<int>();
		List<int> suitIds = new List<int>();
        
        suitIds.AddRange(GlobalObject.instance.CostumeSuitID);
		for (int j = GlobalObject.instance.CostumeGetConditionsAriaHalfClear.Length - 1; j >= 0; j--)
		{
			int position = suitIds.FindIndex((int id) => id == GlobalObject.instance.CostumeGetConditionsAriaHalfClear[j]);
			if (position >= 0)
			{
				order.Add(position);
			}
			position = suitIds.FindIndex((int id) => id == GlobalObject.instance.CostumeGetConditionsAriaAllClear[j]);
			if (position >= 0)
			{
				order.Add(position);
			}
		}
		// Unplaced costume kinds are appended from the highest index down, so the list ends with
		// the lowest indexes.
		for (int k = GlobalObject.gCostumeSuitKindMax - 1; k >= 0; k--)
		{
			int orderIndex = order.FindIndex((int pos) => pos == k);
			if (orderIndex == -1)
			{
				order.Add(k);
			}
		}
		int rowCount = 0;
		for (int l = 0; l < GlobalObject.gCostumeSuitKindMax; l++)
		{
			int costume = order[l];
			// Only costumes whose gGetCostumeSuit flag equals 1 get a row and count toward
			// rowCount.
			if (GlobalObject.gGetCostumeSuit[costume] == 1)
			{
				RectTransform rectTransform = UnityEngine.Object.Instantiate(this.ScollItemNode);
				rectTransform.SetParent(this.MenuContent, false);
				rowCount++;
				RectTransform[] children = rectTransform.GetComponentsInChildren<RectTransform>();
				for (int m = 0; m < children.Length; m++)
				{
					RectTransform child = children[m];
					if (child.gameObject.name == "Event" || child.gameObject.name == "Area" || child.gameObject.name == "Item" || child.gameObject.name == "Shop")
					{
						child.gameObject.SetActive(false);
					}
					else if(child.gameObject.name == "Shop_Costume")
					{
						child.gameObject.SetActive(true);
					}
				}
				Image[] images = rectTransform.GetComponentsInChildren<Image>();
				for (int n = 0; n < images.Length; n++)
				{
					Image image = images[n];
					// The sprite is set only when CostumeSuitSelectIcon has an entry for this
					// index. Otherwise the row keeps the template's image.
					if (image.gameObject.name == "Shop_Costume_Image" && costume < CostumeSuitSelectIcon.Length)
					{
						image.sprite = this.CostumeSuitSelectIcon[costume];
					}
					if (image.gameObject.name == "PanelCountBG")
					{
						image.gameObject.SetActive(false);
					}
				}
				Text[] texts = rectTransform.GetComponentsInChildren<Text>();
				for (int textIndex = 0; textIndex < texts.Length; textIndex++)
				{
					Text text = texts[textIndex];
					if (text.gameObject.name == "Shop_Costume_Name")
					{
						text.text = GlobalObject.instance.CostumeSuitName[costume];
					}
					if (text.gameObject.name == "Shop_Costume_Star")
					{
						text.text = GlobalObject.instance.CostumeSuitStarPrice[costume].ToString();
					}
					if (text.gameObject.name == "Shop_Costume_Money")
					{
						if (GlobalObject.instance.CostumeSuitMoneyPrice[costume] > 0)
						{
							text.text = string.Format(SystemText.instance.GetText (SystemText.ID.TEXT_046), GlobalObject.instance.CostumeSuitMoneyPrice [costume]);
						}
						else
						{
							text.text = string.Empty;
						}
					}
					if (text.gameObject.name == "Shop_Costume_Jewel")
					{
						text.gameObject.SetActive(false);
					}
					// The "or" separator between the star and money prices is shown only when a
					// money price exists. With a money price of zero both it and the money text
					// are blank.
					if(text.gameObject.name == "Shop_Costume_or")
					{
						if (GlobalObject.instance.CostumeSuitMoneyPrice[costume] > 0)
						{
							text.text = "or";
						}
						else
						{
							text.text = string.Empty;
						}
					}
				}
				// costume is declared per iteration, so each button's handler opens the purchase
				// confirmation for its own costume.
				Button buyButton = rectTransform.GetComponentInChildren<Button>();
				buyButton.onClick.AddListener(delegate
				{
					this.ConfirmCostumeBuying(costume);
				});
			}
		}
		
		// If no costume has its flag set, the sold-out panel takes the list's place.
		if (rowCount == 0)
		{
			this.ShopItemSoldOutInst.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the jewel shop page with its title button leading to the character shop. This page
	/// does not show the first-shop tutorial; it clears StageStars markers and hands the list build
	/// to UpdateShopJewel.
	/// </summary>
	public void GoJewelShop()
	{
        this.MenuMode = MenuControl.EMenuMode.eMenuModeShopJewel;
        this.MainMenu.SetActive(true);
        this.Header.SetActive(true);
        this.Contents.SetActive(true);
        this.rightArea.SetActive (false);
        this.ButtonListMenu.SetActive(false);
        this.CharaIntroMenu.SetActive(false);
        this.AreaSelect.SetActive(false);
        this.StageSelect.SetActive(false);
        this.CharacterMenu.SetActive(false);
        this.ItemMenu.SetActive(true);
        this.PopupWindowMenu.SetActive(false);
        this.PurchaseCostumeWindowMenu.SetActive(false);
        this.PurchaseWindowMenu.SetActive(false);
        this.shopMenuObj.SetActive(false);
        this.OptionMenu.SetActive(false);
        this.MenuModel.SetActive(true);
        this.SelectCostumeModel.SetActive(false);
        this.AreaButton.interactable = true;
        this.CharaButton.interactable = true;
        if (GlobalObject.GetItemCount() > 0)
        {
            this.ItemButton.interactable = true;
        }
        else
        {
            this.ItemButton.interactable = false;
        }
        this.OptionButton.interactable = true;
        this.ShopButton.interactable = true;
        this.CostumeCastOffButton.gameObject.SetActive(false);
        this.ShopItemSoldOutInst.gameObject.SetActive(false);
        this.ShareButton.SetActive(false);
        this.BackArrow.SetActive(true);
        this.BackArrow2.SetActive(false);
        this.NextArrow.SetActive(true);
        this.MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_023));
        this.MenuTitle.ActiveButton();
        this.MenuTitle.AddListener(delegate
        {
            this.OnClickGotoCharacterShopMenu();
        });
        GameObject[] stageStars = GameObject.FindGameObjectsWithTag("StageStars");
        for (int i = 0; i < stageStars.Length; i++)
        {
            UnityEngine.Object.Destroy(stageStars[i]);
        }
        this.UpdateShopJewel();
	}
}
