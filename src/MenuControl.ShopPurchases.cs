/*
 * Runs the shop screens: it fills the jewel list and drives the buy dialogs for characters
 * ("Hoshikui"), items, costume suits and jewels. Each dialog opens in a Confirm method that fills
 * text, images and buttons by matching child GameObject names and attaches click listeners. The
 * listeners lead to a second Confirm step or straight to an Execute method. The second step clears
 * those listeners and reuses the shared popup's OK and Cancel buttons. Each Execute method removes
 * the popup listeners, applies the purchase to GlobalObject state, and returns through the
 * matching Go*Shop call. Costs are stored in fields at confirm time and read back at execute time,
 * while money purchases only record gPurchaseID, PurchasingItemName and PurchasingItemType.
 */
using UnityEngine;
using Subsystems;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public partial class MenuControl : MonoBehaviour {

    /// <summary>
    /// Rebuilds the jewel list by dropping every ScrollPanel-tagged object and adding one row per
    /// jewel index, each wired to ConfirmJewelBuying with its own index.
    /// </summary>
    public void UpdateShopJewel()
    {
        // The tag search covers the whole scene, so panels from any list with this tag are
        // removed, not only jewel rows.
        GameObject[] ShoppingItemObj = GameObject.FindGameObjectsWithTag("ScrollPanel");

        foreach (GameObject ob in ShoppingItemObj)
        {
            // Unity carries out Destroy after the current frame's update, so for the rest of this
            // call the old rows still sit under MenuContent beside the new ones.
            Destroy(ob);
        }

        // Indices run from 0 to JewelIDMax - 1, so JewelName, JewelDesc, JewelPrice and JewelPower
        // need at least JewelIDMax entries each.
        for (int i = 0; i < GlobalObject.instance.JewelIDMax; i++)
        { 

            RectTransform item = Instantiate(ScollItemNode);
            // Passing false keeps the prefab's local layout values instead of keeping its world
            // position under the scroll content.
            item.SetParent(MenuContent, false);

            // The row prefab carries sections for several shop kinds, matched here by exact
            // GameObject name; renaming a node in the prefab means its section is no longer shown
            // or hidden.
            RectTransform[] raycount = item.GetComponentsInChildren<RectTransform>();

            foreach( RectTransform rc in raycount)
            {
                if (rc.gameObject.name == "Event" || rc.gameObject.name == "Area"|| rc.gameObject.name == "Item"|| rc.gameObject.name == "Shop_Costume")
                {
                   rc.gameObject.SetActive(false);
                }else if (rc.gameObject.name == "Shop")
                {
                   rc.gameObject.SetActive(true);
                }
            }

            // This lookup runs after the other sections are switched off, and
            // GetComponentsInChildren skips inactive objects by default, so images under the
            // hidden sections are left alone.
            Image[] im = item.GetComponentsInChildren<Image>();

            foreach (Image im2 in im)
            {
                if (im2.gameObject.name == "ShopItemImage")
                {
                    im2.sprite = JewelSelectIcon;
                }
                if (im2.gameObject.name == "PanelCountBG")
                {
                    im2.gameObject.SetActive(false);
                }
                if (im2.gameObject.name == "JewelMark")
                {
                    im2.gameObject.SetActive(false);
                }
            }

            Text[] t = item.GetComponentsInChildren<Text>();
            foreach (Text t2 in t)
            {
                if (t2.gameObject.name == "ShopItemName")
                {
                    t2.text = GlobalObject.instance.JewelName[i];
                }
                if (t2.gameObject.name == "ShopItemCommentary")
                {
                    // The bracketed marker in the description data is turned into a real line
                    // break for display.
                    t2.text = GlobalObject.instance.JewelDesc[i].Replace("[改行]", "\n");
                }
                if (t2.gameObject.name == "Money")
                {
                    // TEXT_046 is used as a format string whose {0} slot receives the price.
                    t2.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_046), GlobalObject.instance.JewelPrice[i]);
                }
                if (t2.gameObject.name == "Jewel")
                {
                    t2.gameObject.SetActive(false);
                }
            }

            // A for-loop variable is shared by every closure made in the loop, so without this
            // copy every button would call ConfirmJewelBuying(JewelIDMax) once the loop finished.
            int num = i;
            // Only the first Button found in the row gets the listener, so the clickable button
            // must come before any other active Button in the hierarchy.
            Button shoppingitembutton = item.GetComponentInChildren<Button>();
            shoppingitembutton.onClick.AddListener(delegate { ConfirmJewelBuying(num); });

        }
    }

    /// <summary>
    /// Opens the purchase window for character n. It shows the star balance, the star cost and what
    /// would be left, enables the star Yes button only when the balance covers the cost, and
    /// enables the jewel button only when the jewel balance covers HoshikuiJewelPrice[n].
    /// </summary>
    public void ConfirmHoshikuiBuying(int n)
    {
        SoundManager.instance.PlaySE(0);
        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(true);
        PurchaseCostumeBuyButton.SetActive(true);
        PurchaseCostumeBuyButtonEn.SetActive(false);

        Text[] t = PurchaseCostumeWindowMenu.GetComponentsInChildren<Text>();

        // Remaining goes negative when stars run short; with 30 stars and a price of 50 it is -20,
        // and the text step below shows it as 20.
        int NowHave = GlobalObject.gGetHoshiNumberTotal;

        int Need = GlobalObject.instance.HoshikuiStarPrice[n];
        int Remaining = NowHave - Need;

        bool CanPayFlag = true;

        // The field is cleared first and set to Need only on the affordable path, so
        // ExecuteHoshikuiBuying never deducts a cost left over from an earlier window.
        HoshikuiHoshiCost = 0;

        PurchasingItemName = GlobalObject.instance.HoshikuiName[n];
        // Within this file the type codes are 0 for a character, 1 for a costume, 2 for an item
        // and 3 for jewels.
        PurchasingItemType = 0;

        // Store product id; n + 1 with three-digit padding, so n = 4 gives
        // "hk_jpn_character_005_jalveren_hoshikui".
        GlobalObject.gPurchaseID = string.Format("hk_jpn_character_{0:D3}_jalveren_hoshikui", (n + 1));

        // The footer appears only for suits that bundle several costumes, so it is hidden for
        // characters.
        shopCostumeSuitFooter.gameObject.SetActive(false);

        foreach (Text t2 in t)
        {
            if (t2.gameObject.name == "ShopCosPopupHaveStarValue")
            {
                t2.text = GlobalObject.gGetHoshiNumberTotal.ToString();
            }
            if (t2.gameObject.name == "ShopCosPopupNecessaryStarValue")
            {
                t2.text = Need.ToString();
            }
            if (t2.gameObject.name == "ShopCosPopupRemainingStarValue")
            {
                // A shortfall shows in red as a positive number and blocks the star purchase. A
                // zero or positive remainder shows in white and records the star cost for the
                // execute step.
                if (Remaining < 0)
                {
                    t2.color = Color.red;
                    Remaining *= -1;
                    CanPayFlag = false;
                }
                else
                {
                    t2.color = Color.white;
                    HoshikuiHoshiCost = Need;
                }

                t2.text = Remaining.ToString();
            }
            if (t2.gameObject.name == "ShopCosPopupMoney")
            {
                t2.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_048), GlobalObject.instance.HoshikuiMoneyPrice[n]);
            }

            if (t2.gameObject.name == "ShopCosPopupProductText")
            {
                t2.text = GlobalObject.instance.HoshikuiName[n];
            }

        }

        Button[] b = PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>();

        foreach (Button b2 in b)
        {

            if (b2.name == "ShopCosPopupYesButton")
            {
                if (!CanPayFlag)
                {
                    b2.interactable = false;
                }
                else
                {
                    b2.interactable = true;
                    // Listeners added here are removed in ConfirmHoshikuiBuying2/3, or in
                    // UpdateShopItemDisplay after a money purchase; opening the window again
                    // without passing through one of those would stack a second listener on
                    // the same button.
                    b2.onClick.AddListener(delegate { ConfirmHoshikuiBuying2(n); });
                }
            }

            if (b2.name == "ShopCosPopupNoButton")
            {
                // No is always wired, whether or not the price is affordable, and it reaches
                // ConfirmHoshikuiBuying2(-1), which clears the listeners and closes the window.
                b2.onClick.AddListener(delegate { ConfirmHoshikuiBuying2(-1); });
            }
            if (b2.name == "ShopCosPopupBuyButton")
            {
                b2.interactable = true;
            }
            if (b2.name == "ShopCosPopupBuyButton_en")
            {
                // The jewel cost goes into a field because ConfirmHoshikuiBuying3 shows it and
                // ExecuteHoshikuiJewelBuying deducts it. The value from GainJewel(0) is treated as
                // the current jewel balance.
                HoshikuJewelCost = GlobalObject.instance.HoshikuiJewelPrice[n];
                int HoshikuJewelRemaining = GlobalObject.GainJewel(0) - HoshikuJewelCost;
                if (HoshikuJewelRemaining < 0)
                {
                    b2.interactable = false;
                }
                else
                {
                    b2.interactable = true;
                    b2.onClick.AddListener(delegate { ConfirmHoshikuiBuying3(n); });
                }
            }
        }

        Image[] im = PurchaseCostumeWindowMenu.GetComponentsInChildren<Image>();

        foreach (Image im2 in im)
        {
            if (im2.gameObject.name == "ShopCosPopupProductImg")
            {
                // CharaSelectIcon is indexed directly by n, so it needs an entry for every
                // character that can be offered.
                im2.sprite = CharaSelectIcon[n];
            }
        }

    }

    /// <summary>
    /// Second step of a star purchase; -1 means the No button. It plays the matching sound, strips
    /// the window's listeners and either closes the window or moves on to the shared popup.
    /// </summary>
    public void ConfirmHoshikuiBuying2(int n)
    {
        Button[] b = PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>();

        if (n != -1)
        {
            SoundManager.instance.PlaySE(0);
        }
        else
        {
            SoundManager.instance.PlaySE(2);
        }

        foreach (Button b2 in b)
        {
            if (b2.name == "ShopCosPopupYesButton" || b2.name == "ShopCosPopupNoButton" || b2.name == "ShopCosPopupBuyButton_en")
            {
                // Yes, No and the jewel button can all hold listeners from ConfirmHoshikuiBuying,
                // so they are all cleared whichever one was pressed.
                b2.onClick.RemoveAllListeners();
            }
        }

        if (n == -1)
        {
            PurchaseCostumeWindowMenu.SetActive(false);
        }
        else
        {
           
            PurchaseCostumeWindowMenu.SetActive(false);

            PopupWindowMenu.SetActive(true);

            PopupWinButtonOK.interactable = true;
            // These popup listeners stay until ExecuteHoshikuiBuying removes them on either OK or
            // Cancel.
            PopupWinButtonOK.onClick.AddListener(delegate { ExecuteHoshikuiBuying(n); });
            PopupWinButtonCANCEL.onClick.AddListener(delegate { ExecuteHoshikuiBuying(-1); });
            // TEXT_050 takes the character name in its {0} slot.
            PopupWinMessage.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_050), GlobalObject.instance.HoshikuiName[n]);
        }

    }

    /// <summary>
    /// Final step of a star purchase for a character. It clears the popup listeners, closes both
    /// windows and, for a confirmed index, marks the character as held, deducts the stars, sets the
    /// shop flag and saves.
    /// </summary>
    public void ExecuteHoshikuiBuying(int n)
    {
        if (n == -1)
        {
            SoundManager.instance.PlaySE(2);
        }
        else
        {
            SoundManager.instance.PlaySE(0);
        }

        // The OK and Cancel buttons are shared by every dialog, so their listeners are removed
        // before anything else; this lets the next dialog start with only its own handlers.
        PopupWinButtonOK.onClick.RemoveAllListeners();
        PopupWinButtonCANCEL.onClick.RemoveAllListeners();

        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);

        // Cancel passes -1, which fails this test, so nothing is changed or saved.
        if (n > 0)
        {
            GlobalObject.gGetHoshikui[n] = 2;
            // HoshikuiHoshiCost holds the price only if the balance covered it when the window
            // opened; otherwise it is 0.
            GlobalObject.gGetHoshiNumberTotal -= HoshikuiHoshiCost;
            HoshikuiHoshiCost = 0;


            // The shop flag is set once, on the first character bought here.
            if (GlobalObject.GetFlag((int)dyFlag.eFlagShopCharacter) == 0)
            {
                GlobalObject.SetFlag((int)dyFlag.eFlagShopCharacter, 1);
            }

            GlobalObject.instance.SaveGameData();
        }
           
        // The character shop is reopened after both confirm and cancel.
        GoCharacterShop();
    }

    /// <summary>
    /// Jewel-payment version of ConfirmHoshikuiBuying2. It clears the same three buttons and,
    /// unless n is -1, opens the popup wired to ExecuteHoshikuiJewelBuying.
    /// </summary>
    public void ConfirmHoshikuiBuying3(int n)
    {
        Button[] b = PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>();

        if (n != -1)
        {
            SoundManager.instance.PlaySE(0);
        }
        else
        {
            SoundManager.instance.PlaySE(2);
        }

        foreach (Button b2 in b)
        {
            if (b2.name == "ShopCosPopupYesButton" || b2.name == "ShopCosPopupNoButton" || b2.name == "ShopCosPopupBuyButton_en")
            {
                b2.onClick.RemoveAllListeners();
            }
        }

        if (n == -1)
        {
            PurchaseCostumeWindowMenu.SetActive(false);
        }
        else
        {
         

            PurchaseCostumeWindowMenu.SetActive(false);

            PopupWindowMenu.SetActive(true);

            PopupWinButtonOK.interactable = true;
            PopupWinButtonOK.onClick.AddListener(delegate { ExecuteHoshikuiJewelBuying(n); });
            PopupWinButtonCANCEL.onClick.AddListener(delegate { ExecuteHoshikuiJewelBuying(-1); });

            string w = string.Empty;
            // TEXT_051 takes the English name in {0} and the jewel cost stored by
            // ConfirmHoshikuiBuying in {1}.
            w = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_051), GlobalObject.instance.HoshikuiNameEn[n],HoshikuJewelCost);
            PopupWinMessage.text = w;
        }
    }

    /// <summary>
    /// Final step of a jewel purchase for a character. It has the same shape as
    /// ExecuteHoshikuiBuying, but the payment comes out of the jewel balance.
    /// </summary>
    public void ExecuteHoshikuiJewelBuying(int n)
    {
        if (n == -1)
        {
            SoundManager.instance.PlaySE(2);
        }
        else
        {
            SoundManager.instance.PlaySE(0);
        }

        PopupWinButtonOK.onClick.RemoveAllListeners();
        PopupWinButtonCANCEL.onClick.RemoveAllListeners();

        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);

        if (n > 0)
        {
            GlobalObject.gGetHoshikui[n] = 2;
            // A negative amount passed to GainJewel takes the cost recorded at confirm time off
            // the jewel balance.
            GlobalObject.GainJewel(-HoshikuJewelCost);
            HoshikuJewelCost = 0;

            if (GlobalObject.GetFlag((int)dyFlag.eFlagShopCharacter) == 0)
            {
                GlobalObject.SetFlag((int)dyFlag.eFlagShopCharacter, 1);
            }

            GlobalObject.instance.SaveGameData();
        }
        GoCharacterShop();
    }



    /// <summary>
    /// Opens the money-purchase window for item n. It wires only the Cancel button and prepares the
    /// store product id, item name and type code.
    /// </summary>
    public void ConfirmItemBuying(int n)
    {
        SoundManager.instance.PlaySE(0);
        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);
        PurchaseWindowMenu.SetActive(true);
        // ExecuteItemBuying removes this listener, so the window has to close through it before it
        // opens again.
        PerchaseWinButtonCANCEL.onClick.AddListener(delegate { ExecuteItemBuying(-1); });

        PerchaseWinMessage.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_050), GlobalObject.instance.ItemName[n]);

        PurchasingItemName = GlobalObject.instance.ItemName[n];
        PurchasingItemType = 2;


        // The category IDs are compared after subtracting 1, so they count from 1 while n counts
        // from 0. Bottle and ad-remove are tested before the cookie range, so they keep their own
        // ids even if they sit inside that range.
        if (n == (GlobalObject.instance.ItemBottleID - 1))
        {
            GlobalObject.gPurchaseID = (string.Format("hk_jpn_bottling_{0:D3}_jalveren_hoshikui", GlobalObject.instance.ItemPower[n]));
        }
        else if (n == (GlobalObject.instance.ItemAdRemoveID - 1))
        {
            GlobalObject.gPurchaseID = ("hk_jpn_adremove_001_jalveren_hoshikui");
        }
        else if (n >= (GlobalObject.instance.ItemCookieID - 1))
        {
            // Cookies are numbered from their offset into the range. If ItemCookieID is 10, n = 9
            // gives 001 and n = 10 gives 002.
            GlobalObject.gPurchaseID = (string.Format("hk_jpn_cookie_{0:D3}_jalveren_hoshikui", (n - GlobalObject.instance.ItemCookieID + 2)));
        }
        else
        {
            // Star candy ids come from ItemPower[n], so two candies with the same power share one
            // id.
            GlobalObject.gPurchaseID = (string.Format("hk_jpn_starcandy_{0:D3}_jalveren_hoshikui", GlobalObject.instance.ItemPower[n]));
        }


    }

    /// <summary>
    /// Closes the item window and places item n + 1 in the first empty inventory slot. Slots hold 0
    /// when empty, which is why stored values are shifted by one.
    /// </summary>
    public void ExecuteItemBuying(int n)
    {
        if (n == -1)
        {
            SoundManager.instance.PlaySE(2);
        }
        else
        {
            SoundManager.instance.PlaySE(0);
        }

        PerchaseWinButtonCANCEL.onClick.RemoveAllListeners();
        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);
        PurchaseWindowMenu.SetActive(false);

        // For cancel, n + 1 is 0, so writing it into an empty slot leaves the inventory as it was.
        // If every slot is full, the loop ends without storing anything.
        for (int i = 0; i < GlobalObject.gItemInventoryMax; i++)
        {

            if (GlobalObject.gItemInventory[i] == 0)
            {
                GlobalObject.gItemInventory[i] = (n + 1);
                break;
            }
        }

        GoItemShop();
    }

    /// <summary>
    /// Jewel-payment path for item n. It clears the costume window's buttons and opens the popup,
    /// with OK enabled only when the item has a jewel price and the balance covers it.
    /// </summary>
    public void ConfirmItemBuying3(int n)
    {
        Button[] b = PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>();

        if (n != -1)
        {
            SoundManager.instance.PlaySE(0);
        }
        else
        {
            SoundManager.instance.PlaySE(2);
        }

        foreach (Button b2 in b)
        {
            if (b2.name == "ShopCosPopupYesButton" || b2.name == "ShopCosPopupNoButton" || b2.name == "ShopCosPopupBuyButton_en")
            {
                b2.onClick.RemoveAllListeners();
            }
        }

        if (n == -1)
        {
            PurchaseCostumeWindowMenu.SetActive(false);
        }
        else
        {
            PurchaseCostumeWindowMenu.SetActive(false);

            PopupWindowMenu.SetActive(true);

            PopupWinButtonCANCEL.onClick.AddListener(delegate { ExecuteItemJewelBuying(-1); });


            // ItemJewelCost is stored for ExecuteItemJewelBuying, which deducts it.
            ItemJewelCost = GlobalObject.instance.ItemJewelPrice[n];
            int ItemJewelRemaining = GlobalObject.GainJewel(0) - ItemJewelCost;

            // A jewel price of 0 marks the item as not sold for jewels. Otherwise a balance of 100
            // against a cost of 120 leaves -20 and disables OK.
            if (ItemJewelCost == 0 || ItemJewelRemaining < 0)
            {
                PopupWinButtonOK.interactable = false;
            }
            else
            {
                PopupWinButtonOK.interactable = true;
                PopupWinButtonOK.onClick.AddListener(delegate { ExecuteItemJewelBuying(n); });
            }

            string w = string.Empty;
            w = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_051), GlobalObject.instance.ItemNameEn[n], ItemJewelCost);
            PopupWinMessage.text = w;
        }
    }

    /// <summary>
    /// Final step of a jewel purchase for an item. It deducts ItemJewelCost, stores n + 1 in the
    /// first free slot and saves.
    /// </summary>
    public void ExecuteItemJewelBuying(int n)
    {
        if (n == -1)
        {
            SoundManager.instance.PlaySE(2);
        }
        else
        {
            SoundManager.instance.PlaySE(0);
        }

        PopupWinButtonOK.onClick.RemoveAllListeners();
        PopupWinButtonCANCEL.onClick.RemoveAllListeners();

        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);

        // Cancel passes -1, which skips the deduction, the inventory change and the save.
        if (n > 0)
        {
            GlobalObject.GainJewel(-ItemJewelCost);
            HoshikuJewelCost = 0;

            // Same first-free-slot rule as ExecuteItemBuying; with a full inventory the jewels are
            // still deducted.
            for (int i = 0; i < GlobalObject.gItemInventoryMax; i++)
            {
                if (GlobalObject.gItemInventory[i] == 0)
                {
                    GlobalObject.gItemInventory[i] = (n + 1);
                    break;
                }
            }
            GlobalObject.instance.SaveGameData();
        }


        GoItemShop();
    }




    /// <summary>
    /// Opens the purchase window for costume suit n. It works like ConfirmHoshikuiBuying but adds
    /// money-price handling and a product text listing up to three costumes in the suit.
    /// </summary>
    public void ConfirmCostumeBuying(int n)
    {
        SoundManager.instance.PlaySE(0);
        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(true);
        PurchaseCostumeBuyButton.SetActive(true);
        PurchaseCostumeBuyButtonEn.SetActive(false);

        Text[] t = PurchaseCostumeWindowMenu.GetComponentsInChildren<Text>();

        int NowHave = GlobalObject.gGetHoshiNumberTotal;

        int Need = GlobalObject.instance.CostumeSuitStarPrice[n]; 
        int Remaining = NowHave - Need;

        bool CanPayFlag = true;

        // The cost is cleared first, so ExecuteCostumeBuying deducts stars only when this window
        // found the price affordable.
        CostumeHoshiCost = 0;

        // Product id is n + 1 padded to three digits, so n = 0 gives
        // "hk_jpn_costume_001_jalveren_hoshikui".
        GlobalObject.gPurchaseID = (string.Format("hk_jpn_costume_{0:D3}_jalveren_hoshikui", (n + 1)));

        PurchasingItemName = GlobalObject.instance.CostumeSuitName[n];
        PurchasingItemType = 1;

        foreach (Text t2 in t)
        {
            if (t2.gameObject.name == "ShopCosPopupHaveStarValue")
            {
                t2.text = GlobalObject.gGetHoshiNumberTotal.ToString();
            }
            if (t2.gameObject.name == "ShopCosPopupNecessaryStarValue")
            {
                t2.text = Need.ToString();
            }
            if (t2.gameObject.name == "ShopCosPopupRemainingStarValue")
            {
                if (Remaining < 0)
                {
                    t2.color = Color.red;
                    Remaining *= -1;
                    CanPayFlag = false;
                }
                else
                {
                    t2.color = Color.white;
                    CostumeHoshiCost = Need;
                }

                t2.text = Remaining.ToString();
            }
            if (t2.gameObject.name == "ShopCosPopupMoney")
            {
                // A money price of 0 shows the TEXT_049 string instead of a formatted price.
                if (GlobalObject.instance.CostumeSuitMoneyPrice[n] == 0)
                {
                    t2.text = SystemText.instance.GetText( SystemText.ID.TEXT_049);
                }else
                {
                    t2.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_048), GlobalObject.instance.CostumeSuitMoneyPrice[n]);
                }
            }

            if (t2.gameObject.name == "ShopCosPopupProductText")
            {

                // Each suit names up to three component costume ids, and -1 marks an unused slot.
                int[] shopData = new int[3];
                shopData[0] = GlobalObject.instance.CostumeSuitItem1[n];
                shopData[1] = GlobalObject.instance.CostumeSuitItem2[n];
                shopData[2] = GlobalObject.instance.CostumeSuitItem3[n];

                // The footer is shown only when the second slot is filled, which means the suit
                // holds more than one costume.
                if (shopData[1] == -1)
                {
                    shopCostumeSuitFooter.gameObject.SetActive(false);
                }
                else
                {
                    shopCostumeSuitFooter.gameObject.SetActive(true);
                }
                string[] shopName = new string[3];

                for (int i = 0; i < shopName.Length; i++)
                {
                    shopName[i] = string.Empty;
                }

                for (int i = 0; i < shopData.Length; i++)
                {
                    if (shopData[i] == -1) continue;
                    

                    // Each id is looked up by linear search in CostumeID to find its display name;
                    // an id with no match leaves an empty line.
                    for (int j = 0; j < GlobalObject.instance.CostumeID.Length; j++)
                    {
                        if (GlobalObject.instance.CostumeID[j] == shopData[i])
                        {
                            shopName[i] = GlobalObject.instance.CostumeName[j];
                            break;
                        }
                    }
                }

                // The text always has three lines. Ids {5, -1, -1} give the matching name followed
                // by two blank lines.
                t2.text = shopName[0] +"\n" + shopName[1] + "\n"+ shopName[2];
            }

        }

        Button[] b = PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>();

        foreach (Button b2 in b)
        {

            if (b2.name == "ShopCosPopupYesButton")
            {
                if (!CanPayFlag)
                {
                    b2.interactable = false;
                }else
                {
                    b2.interactable = true;
                    b2.onClick.AddListener(delegate { ConfirmCostumeBuying2(n); });
                }
            }

            if (b2.name == "ShopCosPopupNoButton")
            {
                b2.onClick.AddListener(delegate { ConfirmCostumeBuying2(-1); });
            }
            if (b2.name == "ShopCosPopupBuyButton")
            {
                b2.gameObject.SetActive(true);
                // The money buy button stays visible but is disabled when the suit has no money
                // price.
                if (GlobalObject.instance.CostumeSuitMoneyPrice[n] == 0)
                {
                    b2.interactable = false;
                }
                else
                {
                    b2.interactable = true;
                }
            }
            if (b2.name == "ShopCosPopupBuyButton_en")
            {
                CostumeJewelCost = GlobalObject.instance.CostumeSuitJewelPrice[n];
                int CostumeJewelRemaining = GlobalObject.GainJewel(0) - CostumeJewelCost;
                // The jewel path needs both a nonzero jewel price and enough balance; a price of 0
                // means the suit is not sold for jewels.
                if (GlobalObject.instance.CostumeSuitJewelPrice[n] == 0 || CostumeJewelRemaining < 0)
                {
                    b2.interactable = false;
                }
                else
                {
                    b2.interactable = true;
                    b2.onClick.AddListener(delegate { ConfirmCostumeBuying3(n); });
                }
            }
        }

        Image[] im = PurchaseCostumeWindowMenu.GetComponentsInChildren<Image>();

        foreach (Image im2 in im)
        {
            // The bounds check lets suits without an icon keep whatever sprite the image already
            // shows.
            if (im2.gameObject.name == "ShopCosPopupProductImg" && n < CostumeSuitSelectIcon.Length)
            {
                im2.sprite = CostumeSuitSelectIcon[n];
            }
        }

    }


    /// <summary>
    /// Second step of a star purchase for a costume suit, with the same structure as
    /// ConfirmHoshikuiBuying2 but leading to ExecuteCostumeBuying.
    /// </summary>
    public void ConfirmCostumeBuying2(int n)
    {
        Button[] b = PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>();

        if (n != -1)
        {
            SoundManager.instance.PlaySE(0);
        }else
        {
            SoundManager.instance.PlaySE(2);
        }

        foreach (Button b2 in b)
        {
            if (b2.name == "ShopCosPopupYesButton" || b2.name == "ShopCosPopupNoButton" || b2.name == "ShopCosPopupBuyButton_en")
            {
                b2.onClick.RemoveAllListeners();
            }
        }

        if (n == -1)
        {

            PurchaseCostumeWindowMenu.SetActive(false);

        }else
        {
            PurchaseCostumeWindowMenu.SetActive(false);

            PopupWindowMenu.SetActive(true);

            PopupWinButtonOK.interactable = true;
            PopupWinButtonOK.onClick.AddListener(delegate { ExecuteCostumeBuying(n); });
            PopupWinButtonCANCEL.onClick.AddListener(delegate { ExecuteCostumeBuying(-1); });
            PopupWinMessage.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_050), GlobalObject.instance.CostumeSuitName[n]);
        }

    }

    /// <summary>
    /// Final step of a star purchase for a suit. It marks the suit as held in both the array and
    /// through GetCostumeSuit, deducts the stored star cost, sets the costume-shop flag and saves.
    /// </summary>
    public void ExecuteCostumeBuying(int n)
    {
        if (n == -1)
        {
            SoundManager.instance.PlaySE(2);
        }else
        {
            SoundManager.instance.PlaySE(0);
        }

        PopupWinButtonOK.onClick.RemoveAllListeners();
        PopupWinButtonCANCEL.onClick.RemoveAllListeners();

        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);

        // Here any index from 0 up is applied; cancel's -1 changes nothing.
        if (n >= 0)
        {

            GlobalObject.gGetCostumeSuit[n] = 2;

            GlobalObject.GetCostumeSuit(n, GlobalObject.ECostumeGetStasus.eCostumeGetHave);

            // CostumeHoshiCost is 0 unless the balance covered the price when the window opened.
            GlobalObject.gGetHoshiNumberTotal -= CostumeHoshiCost;
            CostumeHoshiCost = 0;



            if (GlobalObject.GetFlag((int)dyFlag.eFlagShopCostume) == 0)
            {
                GlobalObject.SetFlag((int)dyFlag.eFlagShopCostume, 1);
            }

            GlobalObject.instance.SaveGameData();

        }


        // The costume shop is reopened whether or not a purchase was made.
        GoCostumeShop();
    }

    /// <summary>
    /// Jewel-payment second step for a suit; the popup message uses CostumeSuitName and the
    /// CostumeJewelCost recorded when the window opened.
    /// </summary>
    public void ConfirmCostumeBuying3(int n)
    {
        Button[] b = PurchaseCostumeWindowMenu.GetComponentsInChildren<Button>();

        if (n != -1)
        {
            SoundManager.instance.PlaySE(0);
        }
        else
        {
            SoundManager.instance.PlaySE(2);
        }

        foreach (Button b2 in b)
        {
            if (b2.name == "ShopCosPopupYesButton" || b2.name == "ShopCosPopupNoButton" || b2.name == "ShopCosPopupBuyButton_en")
            {
                b2.onClick.RemoveAllListeners();
            }
        }

        if (n == -1)
        {
            PurchaseCostumeWindowMenu.SetActive(false);
        }
        else
        {
            PurchaseCostumeWindowMenu.SetActive(false);

            PopupWindowMenu.SetActive(true);

            PopupWinButtonOK.interactable = true;
            PopupWinButtonOK.onClick.AddListener(delegate { ExecuteCostumeJewelBuying(n); });
            PopupWinButtonCANCEL.onClick.AddListener(delegate { ExecuteCostumeJewelBuying(-1); });

            string w = string.Empty;
            w = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_051), GlobalObject.instance.CostumeSuitName[n], CostumeJewelCost);
            PopupWinMessage.text = w;
        }
    }

    /// <summary>
    /// Final step of a jewel purchase for a suit. It updates ownership the same way as
    /// ExecuteCostumeBuying, then takes CostumeJewelCost off the jewel balance.
    /// </summary>
    public void ExecuteCostumeJewelBuying(int n)
    {
        if (n == -1)
        {
            SoundManager.instance.PlaySE(2);
        }
        else
        {
            SoundManager.instance.PlaySE(0);
        }

        PopupWinButtonOK.onClick.RemoveAllListeners();
        PopupWinButtonCANCEL.onClick.RemoveAllListeners();

        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);

        if (n >= 0)
        {
            GlobalObject.gGetCostumeSuit[n] = 2;

            GlobalObject.GetCostumeSuit(n, GlobalObject.ECostumeGetStasus.eCostumeGetHave);

            GlobalObject.GainJewel(-CostumeJewelCost);
            CostumeJewelCost = 0;

            if (GlobalObject.GetFlag((int)dyFlag.eFlagShopCostume) == 0)
            {
                GlobalObject.SetFlag((int)dyFlag.eFlagShopCostume, 1);
            }

            GlobalObject.instance.SaveGameData();
        }

        GoCostumeShop();
    }

    /// <summary>
    /// Opens the money-purchase window for jewel pack n. Only Cancel is wired here, and the product
    /// id, name and type code are recorded.
    /// </summary>
    public void ConfirmJewelBuying(int n)
    {
        SoundManager.instance.PlaySE(0);
        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);
        PurchaseWindowMenu.SetActive(true);
        PerchaseWinButtonCANCEL.onClick.AddListener(delegate { ExecuteJewelBuying(-1); });

        PerchaseWinMessage.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_050), GlobalObject.instance.JewelName[n]);

        PurchasingItemName = GlobalObject.instance.JewelName[n];
        PurchasingItemType = 3;

        // The pack's JewelPower is padded to four digits, so 120 gives 0120 and 5 gives 0005.
        GlobalObject.gPurchaseID = (string.Format("hk_eng_jewel_{0:D4}_jalveren_hoshikui", GlobalObject.instance.JewelPower[n]));

    }

    /// <summary>
    /// Closes the purchase windows and reopens the jewel shop. The jewel balance is not changed
    /// here.
    /// </summary>
    public void ExecuteJewelBuying(int n)
    {
        if (n == -1)
        {
            SoundManager.instance.PlaySE(2);
        }
        else
        {
            SoundManager.instance.PlaySE(0);

        }

        PerchaseWinButtonCANCEL.onClick.RemoveAllListeners();
        PopupWindowMenu.SetActive(false);
        PurchaseCostumeWindowMenu.SetActive(false);
        PurchaseWindowMenu.SetActive(false);

        GoJewelShop();
    }

}
