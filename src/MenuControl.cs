/*
 * Runs the main menu scene as a single MonoBehaviour. On Start it clones the hidden sub-menu
 * prefabs, then opens the screen named by the global scene mode. Each Go method sets MenuMode and
 * switches the whole set of panels, left-menu buttons and arrows so that one screen shows.
 * OnClickReturnPrevious reads MenuMode to pick the parent screen or to load the Title scene.
 * GoAreaSelect rebuilds the area scroll list from global progress data on every visit. Start must
 * run before any Go method, because those methods call SetActive on the clones it creates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public partial class MenuControl : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the first MenuControl that wakes; a later copy destroys its own GameObject,
	/// so other scripts reach the menu through this one reference.
	/// </summary>
	public static MenuControl instance;

	private int ButtonListPageNum = 8; // 固定値

	/// <summary>
	/// The current screen. OnClickReturnPrevious switches on it to decide where Back goes, and
	/// Start replaces the inspector value with GlobalObject.gGameScene before the first screen
	/// opens.
	/// </summary>
	public EMenuMode MenuMode = EMenuMode.eMenuModeAreaSelect;

	// Main Object
	public GameObject AreaSelect;
	public GameObject StageSelect;
	public GameObject MainMenu;
	public GameObject Header;
	public GameObject Contents;

	public GameObject CharacterMenu;
	public GameObject ButtonListMenu;
	public GameObject CharaIntroMenu;
	public GameObject CharaIntroMenuButton;
	public GameObject ItemMenu;
	public GameObject PopupWindowMenu;
	public GameObject PurchaseWindowMenu;
	public GameObject PurchaseCostumeWindowMenu;
	public GameObject PurchaseCostumeBuyButton;
    public GameObject PurchaseCostumeBuyButtonEn;
	public GameObject ShopMenu;
    public GameObject ShopMenuEn;
	public GameObject OptionMenu;
	public GameObject ProfileMenu;
	public GameObject ProfileCloseUpMenu;
	public GameObject PlayingMenu;
	public GameObject PlayingMenuPage;
	public Text PlayingMenuPageText;

	public GameObject[] PlayingManual;

	public GameObject SoundSettingMenu;

	public GameObject NotificationMenu;

	/// <summary>
	/// These clone fields stay null until Start instantiates them, so calling GoAreaSelect or
	/// GoCharacterMenu before Start would throw on their SetActive calls.
	/// </summary>
	private RectTransform CreditsMenuInst;
	private RectTransform NewsMenuInst;
	private RectTransform TradeLawMenuInst;
	private RectTransform StageSelectMenuInst;
	private RectTransform PushNoticeMenuInst;
	private RectTransform ClearPresentMenuInst;
	private RectTransform UpdateInformationInst;
	private RectTransform RestorePerchasingMenuInst;

	// ItemMenu Prefab list
	private RectTransform[] MenuList;

	public RectTransform MenuContent;
	public RectTransform MenuContentRoot;

	public RectTransform ScollItemNode;
	public RectTransform ScollItemNoAreaNode;

	// Right menu object
	public GameObject SelectCostumeModel;
	public GameObject MenuModel;

	// Menu page text
	public Text MenuTitleText;
	public MainTitle MenuTitle;

	// Left menu button
	public Button AreaButton;
	public Button CharaButton;
	public Button ItemButton;
	public Button OptionButton;
	public Button ShopButton;

	public Button CostumeCastOffButton;
	public GameObject ShareButton;

	// External : AreaSelect
	public RectTransform[] StageSelectArea;

	// External : Menu prefab
	public RectTransform CreditMenu;
	public RectTransform NewsMenu;
	public RectTransform TradeLawMenu;
	public RectTransform PushNoticeMenu;
	public RectTransform ClearPresentMenu;
	public RectTransform UpdateInformation;

	// external restore perchasing
	public RectTransform RestorePerchasingMenu;
	public RectTransform RestorePerchasingButton;

    public RectTransform PresentMenuButton;
    public RectTransform PresentReviewButton;
	public RectTransform GameReviewButton;

	// external : Common parts
	public RectTransform LoadingIcon;
	private RectTransform LoadingIconInst;
	public RectTransform CommonWindow;
	/// <summary>
	/// When present, this window is destroyed rather than hidden by GoAreaSelect and
	/// GoCharacterMenu, and IsCommonWindow is cleared with it.
	/// </summary>
	private RectTransform CommonWindowInst;
	private Button CommonWindowButton;
	private bool IsCommonWindow;
	public RectTransform QuitWindow;
	private RectTransform QuitWindowInst;
	private bool IsQuitWindow;
	private bool quitFlag;
	public RectTransform StaminaOutWindow;
	private RectTransform StaminaOutWindowInst;
	public RectTransform NoImplementedWindow;
	private RectTransform NoImplementedWindowInst;
	private Button NoImplementedWindowButton;

	public RectTransform CanvasRoot;

	// external tutorial
	public RectTransform TutorialAreaSelection;
	private RectTransform TutorialAreaSelectionInst;
	public RectTransform TutorialFirstItem;
	private RectTransform TutorialFirstItemInst;
	public RectTransform TutorialFirstShop;
	private RectTransform TutorialFirstShopInst;
	public RectTransform TutorialStageSelection1;
	private RectTransform TutorialStageSelection1Inst;
	public RectTransform TutorialStageSelection2;
	private RectTransform TutorialStageSelection2Inst;
	public RectTransform TutorialFirstGetHoshikui;
	private RectTransform TutorialFirstGetHoshikuiInst;
	public RectTransform TutorialFirstGetCostume;
	private RectTransform TutorialFirstGetCostumeInst;
	public RectTransform TutorialFirstAfterAreaClear;
	private RectTransform TutorialFirstAfterAreaClearInst;
	public RectTransform TutorialVersionInformation;
	private RectTransform TutorialVersionInformationInst;
	public RectTransform TutorialReviewGame;
	private RectTransform TutorialReviewGameInst;

	// right menu back area
	public GameObject rightArea;

	// all menu common icon
	public Sprite NoSelectMenuIcon;
	public Sprite NoSelectMenuButtonIcon;
	public Sprite SelectMenuIcon;

	// ごほうびボタンのスタミナ回復時間テキスト

	private Text staminaRecoveryTime;

	// star number text
	public Text HoshiTakeNumberText;

	// stamina text
	public Text StaminaNowText;
	public Text StaminaMaxText;

	// jewel object and text
	public GameObject JewelObj;
	public Text JewelText;

	// array of icons
	public Sprite[] AreaSelectIcon;
	public Text StageTotalScore;
	public Sprite[] CharaSelectIcon;
	public Sprite[] CostumeSelectIcon;
	public Sprite[] CostumeSuitSelectIcon;
	public Sprite[] ItemSelectIcon;
	public Sprite JewelSelectIcon;

	// popup window object and button
	public Text PopupWinMessage;
	public Button PopupWinButtonOK;
	public Button PopupWinButtonCANCEL;

	// perchasing window button
	public Text PerchaseWinMessage;
	public Button PerchaseWinButtonCANCEL;

	// player profile menu text
	public Text ProfHoshikuiNameText;
	public Text ProfCostumeNameText;
	public Text ProfReleaseAreaText;
	public Text ProfNormalClearText;
	public Text ProfPerfectClearText;
	public Text ProfHoshikuNumberText;
	public Text ProfCostumeNumberText;
	public Text ProfPlayingCountText;

	private Image[] ListIconImage;

	public Text MenuPageText;
	public Text CharInfoPageText;
	public Text CharInfoNameText;
	public Text CharInfoDescText;
	private int ButtonListPage;
	private int ButtonListPageMax;
	private int CharInfoCharMax;
	private int CosInfoCostumeMax;

	// shop
	public Image shopItemImage;
	public Text shopItemName;
	public GameObject shopCostumeSuitFooter;
	public RectTransform ShopItemSoldOut;
	private RectTransform ShopItemSoldOutInst;

	private string PurchasingItemName;
	private int PurchasingItemType;
	private int CostumeHoshiCost;
	private int HoshikuiHoshiCost;
	private int CostumeJewelCost;
	private int HoshikuJewelCost;
	private int ItemJewelCost;

	// external mouse scroll
	private float ScrollButtonX;
	public float ScrollButtonXPower;

	private int selectArea;
	private int selectHoshikui;

	private int PlayingManualPage;

	// 選択したエリア
	public GameObject AreaImageIcon;

	public GameObject BackArrow;
	public GameObject BackArrow2;
	public GameObject NextArrow;

	public Slider VolumeBGMSetting;
	public Slider VolumeSESetting;

	private GameObject shopMenuObj;

	void Awake()
	{
		// The first MenuControl to wake keeps the static slot. Any later one destroys its whole
		// GameObject and returns, so its Start never runs.
		if(instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		else if(instance == null)
		{
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		// Start opens the screen held in the global scene mode, not the inspector value, so the
		// mode a caller stored before loading this scene decides the first screen.
		MenuMode = GlobalObject.gGameScene;

		// The Go methods hide the shop through this reference, so whatever object it points at
		// when they run is the one that gets hidden.
		shopMenuObj = ShopMenu;

		// With no argument, GetComponentsInChildren skips inactive objects, so only Images that
		// are active under ButtonListMenu at this moment are collected.
		ListIconImage = ButtonListMenu.GetComponentsInChildren<Image>();

		// Item menu Prefab list
		MenuList = ItemMenu.GetComponentsInChildren<RectTransform>();

		// Other menu Prefab instance
		CreditsMenuInst = Instantiate(CreditMenu);
		// Passing false to SetParent keeps the prefab's own local layout instead of keeping its
		// world position under the new parent.
		CreditsMenuInst.SetParent(MenuContentRoot, false);
		CreditsMenuInst.gameObject.SetActive(false);
		NewsMenuInst = Instantiate(NewsMenu);
		NewsMenuInst.SetParent(MenuContentRoot, false);
		NewsMenuInst.gameObject.SetActive(false);
		TradeLawMenuInst = Instantiate(TradeLawMenu);
		TradeLawMenuInst.SetParent(MenuContentRoot, false);
		TradeLawMenuInst.gameObject.SetActive(false);
		PushNoticeMenuInst = Instantiate(PushNoticeMenu);
		PushNoticeMenuInst.SetParent(MenuContentRoot, false);
		// GetComponentInChildren returns only the first Button found, so only that button gets the
		// save-notice handler.
		Button saveButton = PushNoticeMenuInst.GetComponentInChildren<Button>();
		saveButton.onClick.AddListener(()=> OnClickSaveLocalNotice());
		PushNoticeMenuInst.gameObject.SetActive(false);

		ClearPresentMenuInst = Instantiate(ClearPresentMenu);
		ClearPresentMenuInst.SetParent(MenuContentRoot, false);
		ClearPresentMenuInst.gameObject.SetActive(false);

		RestorePerchasingMenuInst = Instantiate(RestorePerchasingMenu);
		// This clone is parented to CanvasRoot, like the loading icon and update information, not
		// to MenuContentRoot like the other menus.
		RestorePerchasingMenuInst.SetParent(CanvasRoot, false);
		Button[] buttons = RestorePerchasingMenuInst.GetComponentsInChildren<Button>();
		foreach(Button b in buttons)
		{
			// Only the button named RestoreWndNoButton is wired here; it leads to the option menu,
			// and the other buttons in this window get no listener from this code.
			if(b.name == "RestoreWndNoButton")
			{
				b.onClick.AddListener(()=> OnClickGotoOptionMenu());
			}
		}
		RestorePerchasingMenuInst.gameObject.SetActive(false);

		// common instance variable
		ShopItemSoldOutInst = Instantiate(ShopItemSoldOut);
		ShopItemSoldOutInst.SetParent(MenuContentRoot, false);
		ShopItemSoldOutInst.gameObject.SetActive(false);
		LoadingIconInst = Instantiate(LoadingIcon);
		LoadingIconInst.SetParent(CanvasRoot, false);
		LoadingIconInst.gameObject.SetActive(false);
		UpdateInformationInst = Instantiate(UpdateInformation);
		UpdateInformationInst.SetParent(CanvasRoot, false);
		UpdateInformationInst.gameObject.SetActive(false);

		// staminaRecoveryTime Text get.
		staminaRecoveryTime = GameObject.Find("StaminaTimeNum").GetComponent<Text>();

		IsQuitWindow = false;
		quitFlag = false;

		// InitializeMode runs only after every clone exists, because each screen it opens calls
		// SetActive on those clones. The BGM is stopped and then restarted on track 0.
		InitializeMode();
		SoundManager.instance.StopBGM();
		SoundManager.instance.PlayBGM(0); // menu sound
	}

	private void InitializeMode()
	{
		// Modes not listed here, such as eMenuModeShopMenu or eMenuModePlayerProfile, open nothing
		// and leave the panels as the scene set them. Stage select reopens the area held in
		// gSelectedArea.
		switch(MenuMode)
		{
			case EMenuMode.eMenuModeAreaSelect:
				GlobalObject.gReturnTitle = false;
				GoAreaSelect();
				break;
			case EMenuMode.eMenuModeStageSelect:
				OnClickGoStageSelect(GlobalObject.gSelectedArea);
				break;
			case EMenuMode.eMenuModeCharacterMenu:
				GoCharacterMenu();
				break;
			case EMenuMode.eMenuModeItemMenu:
				GoItemMenu();
				break;
			case EMenuMode.eMenuModeOptionMenu:
				GoOptionMenu();
				break;
			case EMenuMode.eMenuModeCreditsViewer:
				GoCreditsViewer();
				break;
			case EMenuMode.eMenuModeNewsInformation:
				GoNewsMenu();
				break;
			case EMenuMode.eMenuModeShopCharacter:
				GoCharacterShop();
				break;
			case EMenuMode.eMenuModeShopItem:
				GoItemShop();
				break;
			case EMenuMode.eMenuModeShopCostume:
				GoCostumeShop();
				break;
			case EMenuMode.eMenuModeShopJewel:
				GoJewelShop();
				break;
		}
	}

	public void OnClickReturnPrevious()
	{
		SoundManager.instance.PlaySE(2); // back button
		// gReturnTitle takes priority. It sends Back straight to the Title scene and returns
		// before the sound-setting save or the mode switch is reached.
		if(GlobalObject.gReturnTitle)
		{
			GlobalObject.gReturnTitle = false;
			SoundManager.instance.StopBGM();
			UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
			return;
		}

		// gSoundReturn causes a single SaveGameData call. The flag is cleared first, so later Back
		// presses do not save again until it is set once more.
		if(GlobalObject.gSoundReturn)
		{
			GlobalObject.gSoundReturn = false;
			GlobalObject.instance.SaveGameData();
		}

		// Main screens go back to area select, character and costume select go back to the
		// character menu, and shop sub-pages go back to the shop menu. Option sub-screens go back
		// to the option menu.
		switch(MenuMode)
		{
			case EMenuMode.eMenuModeStageSelect:
			case EMenuMode.eMenuModeCharacterMenu:
			case EMenuMode.eMenuModeItemMenu:
			case EMenuMode.eMenuModeShopMenu:
			case EMenuMode.eMenuModeOptionMenu:
				OnClickGoAreaSelect();
				break;
			case EMenuMode.eMenuModeCharacterSelect:
			case EMenuMode.eMenuModeCostumeSelect:
				GoCharacterMenu();
				break;
			case EMenuMode.eMenuModeCharacterIntoroduce:
				GoCharacterSelectMenu();
				break;
			case EMenuMode.eMenuModeShopCharacter:
			case EMenuMode.eMenuModeShopItem:
			case EMenuMode.eMenuModeShopCostume:
			case EMenuMode.eMenuModeShopJewel:
				GoShopMenu();
				break;
			case EMenuMode.eMenuModePlayerProfile:
			case EMenuMode.eMenuModeNewsInformation:
			case EMenuMode.eMenuModeSoundSettingMenu:
			case EMenuMode.eMenuModeCreditsViewer:
			case EMenuMode.eMenuModeTradeLawViewer:
			case EMenuMode.eMenuModeRestorePerchasing:
			case EMenuMode.eMenuModeNoticeSettingMenu:
			case EMenuMode.eMenuModeClearPresentMenu:
			case EMenuMode.eMenuModeUpdateInformationMenu:
				GoOptionMenu();
				break;
			case EMenuMode.eMenuModePlayerProfileCloseUp:
				GoPlayerProfile();
				break;
			case EMenuMode.eMenuModePlayingManual:
				// In the playing manual, Back on a later page jumps straight to page 0, not one
				// page back. Only a Back press on page 0 leaves for the option menu.
				if(PlayingManualPage == 0)
					GoOptionMenu();
				else
				{
					PlayingManualPage = 0;
					SetPlayingManualPage(0);
				}
				break;
			// Every mode not named above falls through to here, including eMenuModeAreaSelect, so
			// Back on the area list loads the Title scene.
			default:
				SoundManager.instance.StopBGM();
				UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
				break;
		}
	}

	//---------------------------------------------------------
	// area select
	//---------------------------------------------------------
	public void GoAreaSelect()
	{
		// Hides every other panel, clone and window and shows the area list. The Area button is
		// disabled because it is the current screen, and the Item button is enabled only when
		// GetItemCount is above zero.
		MenuMode = EMenuMode.eMenuModeAreaSelect;

		MainMenu.SetActive(true);
		Header.SetActive(true);
		Contents.SetActive(true);
		rightArea.SetActive(false);
		ButtonListMenu.SetActive(false);
		CharaIntroMenu.SetActive(false);
		PopupWindowMenu.SetActive(false);
		PurchaseWindowMenu.SetActive(false);
		PurchaseCostumeWindowMenu.SetActive(false);
		AreaSelect.SetActive(true);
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
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		// Destroy is deferred to the end of the frame. Afterwards Unity's overloaded == makes this
		// field compare equal to null, so later calls skip this block.
		if(CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(CommonWindowInst.gameObject);
		}
		MenuModel.SetActive(true);
		SelectCostumeModel.SetActive(false);
		JewelObj.SetActive(false);
		AreaButton.interactable = false;
		CharaButton.interactable = true;
		if(GlobalObject.GetItemCount() > 0)
			ItemButton.interactable = true;
		else
			ItemButton.interactable = false;
		OptionButton.interactable = true;
		ShopButton.interactable = true;
		CostumeCastOffButton.gameObject.SetActive(false);
		ShopItemSoldOutInst.gameObject.SetActive(false);
		
		ShareButton.SetActive(false);
		
		BackArrow.SetActive(true);
		BackArrow2.SetActive(false);
		NextArrow.SetActive(true);
		
		// MenuTitle.SetText and ActiveNormal set the header for this screen; GoCharacterMenu does
		// the same with its own text ID.
		MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_035));
		MenuTitle.ActiveNormal();

        // stage clear stars Delete
        GameObject[] stars = GameObject.FindGameObjectsWithTag("StageStars");
        foreach(GameObject star in stars)
        {
            Destroy(star);
        }

		// Panels from the previous build are destroyed before the list is rebuilt; without this,
		// each visit would add a second set to MenuContent. FindGameObjectsWithTag finds active
		// objects only.
		GameObject[] panels = GameObject.FindGameObjectsWithTag("ScrollPanel");
		foreach(GameObject p in panels)
		{
			Destroy(p);
		}
		// i is the 1-based area number. An area is skipped when its gArea entry is 0 or when it is
		// beyond ReleaseArea, and the area equal to ReleaseArea gets the placeholder node. For
		// example, with ReleaseArea 3, five areas and all gArea entries nonzero: areas 1 and 2 get
		// normal panels, area 3 gets the placeholder wired to OnClickGoNoAreaSelect, and areas 4
		// and 5 get nothing.
		for(int i = 1; i <= GlobalObject.gAreaNum; i++)
		{
			if(GlobalObject.gArea[i-1] == 0)
				continue;
			if(i > GlobalObject.ReleaseArea)
				continue;

			// add scroll panel
			RectTransform panel;
			if(i == GlobalObject.ReleaseArea)
			{
				panel = Instantiate(ScollItemNoAreaNode);
			}
			else
			{
				panel = Instantiate(ScollItemNode);
			}
			// set parent
			panel.SetParent(MenuContent, false);
			RectTransform[] contents = panel.GetComponentsInChildren<RectTransform>();
			// Both node prefabs share one layout. Only the child named Area is kept visible, and
			// the Event, Item, Shop and Shop_Costume children are switched off.
			foreach(RectTransform rect in contents)
			{
				if(rect.gameObject.name == "Event"
					|| rect.gameObject.name == "Item"
					|| rect.gameObject.name == "Shop"
					|| rect.gameObject.name == "Shop_Costume")
				{
					rect.gameObject.SetActive(false);
				}
				else if(rect.gameObject.name == "Area")
				{
					rect.gameObject.SetActive(true);
				}
			}
			if(i != GlobalObject.ReleaseArea)
			{
				// Normal panels take AreaSelectIcon[i] with the 1-based number, so the sprite
				// array needs an entry at every normal area number. The number badge background is
				// hidden on these panels.
				panel.GetComponentInChildren<Text>().text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_039), i);
				Image[] images = panel.GetComponentsInChildren<Image>();
				foreach(Image image in images)
				{
					if(image.gameObject.name == "AreaImage")
					{
						image.sprite = AreaSelectIcon[i]; // #Selected_Area
					}
					if(image.gameObject.name == "PanelCountBG")
					{
						image.gameObject.SetActive(false);
					}
				}
			}
			Text[] texts = panel.GetComponentsInChildren<Text>();
			foreach(Text text in texts)
			{
				if(text.gameObject.name == "AreaName" && i != GlobalObject.ReleaseArea)
				{
					// AreaName is indexed 0-based (i-1). The placeholder keeps its prefab name
					// text but still gets its AreaNum label set.
					text.text = (GlobalObject.instance.AreaName[i-1]);
				}
				if(text.gameObject.name == "AreaNum")
				{
					text.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_039), i);
				}
			}
			if(i == GlobalObject.ReleaseArea)
			{
				Button button = panel.GetComponentInChildren<Button>();
				button.onClick.AddListener(()=> OnClickGoNoAreaSelect());
			}
			else
			{
				// The copy is needed because a C# for-loop variable is shared by all iterations. A
				// lambda capturing i directly would see its final value, so every button would
				// open the same area.
				int id = i;
				Button button = panel.GetComponentInChildren<Button>();
				button.onClick.AddListener(()=> OnClickGoStageSelect(id));
			}

			// --------------------------
			// もしクリアしたら開封演出
			// --------------------------
			if(GlobalObject.GetFlag(FlagMemory.eStoryDemo13) == i)
			{
				// Runs the opening effect when the eStoryDemo13 flag equals this area number. It
				// fires the IN trigger, disables the area and frame graphics through enabled (not
				// SetActive), and starts PlayAreaClearDirection. Nothing happens if the panel has
				// no Animator.
				Animator animator = panel.GetComponentInChildren<Animator>();
				if(animator)
				{
					animator.SetTrigger("IN");
					Transform areaTrans = panel.transform.Find("wrap/Area");
					Image[] areaImages, frameImages;
					Text[] areaTexts;
					areaImages = areaTrans.GetComponentsInChildren<Image>();
					areaTexts = areaTrans.GetComponentsInChildren<Text>();
					frameImages = panel.transform.Find("wrap/frame").GetComponentsInChildren<Image>();
					foreach(Image image in areaImages)
					{
						image.enabled = false;
					}
					foreach(Text txt in areaTexts)
					{
						txt.enabled = false;
					}
					foreach(Image image in frameImages)
					{
						image.enabled = false;
					}
					StartCoroutine(PlayAreaClearDirection());

					//　値リセット
					ScrollRect r = AreaSelect.gameObject.GetComponent<ScrollRect>();
					// A horizontalNormalizedPosition of 1 scrolls the area list to its far right
					// end.
					r.horizontalNormalizedPosition = 1;
				}
			}

			// --------------------------
			// エリア演出処理
			// --------------------------
			bool areaClear = true;
			// StagePassingMark is a flat array with gStageNum entries per area. For area 2 with
			// five stages, stage 3 reads index (2-1)*5+3 = 8. The area counts as cleared only if
			// every stage score is at least its mark. An index past the end of the array counts as
			// not cleared, and with gStageNum 0 the loop is skipped, so the area counts as
			// cleared.
			for(int s = 0; s < GlobalObject.gStageNum; ++s)
			{
				int index = (i - 1) * GlobalObject.gStageNum + s;
				if(index >= GlobalObject.instance.StagePassingMark.Length)
				{
					areaClear = false;
					break;
				}
				int clearMark = GlobalObject.instance.StagePassingMark[index];
				int getScore = GlobalObject.GetScore(i - 1, s);
				if(clearMark > getScore)
				{
					areaClear = false;
					break;
				}
			}

			if(areaClear)
			{
				// The result of Find is used directly, so wrap/AreaAllClearMark must exist in both
				// node prefabs.
				panel.transform.Find("wrap/AreaAllClearMark").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Uses the same panel and button switching as GoAreaSelect, but shows the right-hand area and
	/// CharacterMenu and does not rebuild any list. The Chara button is disabled, all three arrows
	/// are hidden, and StageStars objects are destroyed here as well.
	/// </summary>
	public void GoCharacterMenu()
	{
		MenuMode = EMenuMode.eMenuModeCharacterMenu;
	
		MainMenu.SetActive(true);
		Header.SetActive(true);
		Contents.SetActive(true);
		rightArea.SetActive(true);
		ButtonListMenu.SetActive(false);
		CharaIntroMenu.SetActive(false);
		AreaSelect.SetActive(false);
		StageSelect.SetActive(false);
		CharacterMenu.SetActive(true);
		ItemMenu.SetActive(false);
		PopupWindowMenu.SetActive(false);
		PurchaseCostumeWindowMenu.SetActive(false);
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
		RestorePerchasingMenuInst.gameObject.SetActive(false);
		if(CommonWindowInst != null)
		{
			IsCommonWindow = false;
			Destroy(CommonWindowInst.gameObject);
		}
		MenuModel.SetActive(true);
		SelectCostumeModel.SetActive(false);
		JewelObj.SetActive(false);
		AreaButton.interactable = true;
		CharaButton.interactable = false;
		if(GlobalObject.GetItemCount() > 0)
			ItemButton.interactable = true;
		else
			ItemButton.interactable = false;
		OptionButton.interactable = true;
		ShopButton.interactable = true;
		CostumeCastOffButton.gameObject.SetActive(false);
		ShopItemSoldOutInst.gameObject.SetActive(false);
		
		ShareButton.SetActive(false);
		
		BackArrow.SetActive(false);
		BackArrow2.SetActive(false);
		NextArrow.SetActive(false);
		
		MenuTitle.SetText(SystemText.instance.GetText(SystemText.ID.TEXT_036));
		MenuTitle.ActiveNormal();

        // stage clear stars Delete
        GameObject[] stars = GameObject.FindGameObjectsWithTag("StageStars");
        foreach(GameObject star in stars)
        {
            Destroy(star);
        }
	}
}
