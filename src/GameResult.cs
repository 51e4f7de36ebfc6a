/*
 * Runs the result screen shown after a stage. Start tallies the selected area's per-stage scores
 * from GlobalObject, raises area unlock progress and one-time flags, and decides which rewards
 * were earned. getResultItems then writes those rewards into the global data, and Start saves.
 * Earned rewards wait in private pending fields and are shown one pop-up at a time:
 * ChangeResultDisplay picks the next one, ChangeMode switches the windows, and
 * OnClickGotoAreaSelect advances the queue until the plain result view returns and the star
 * animation starts. Update counts the displayed star total up to the global total, and further
 * handlers cover retry, a stamina-out dialog with a rewarded ad, and screenshot sharing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Collections;
using System.IO;

public class GameResult : MonoBehaviour {

	/// <summary>
	/// Each value names one reward pop-up, or eResult for the plain result view; resultState holds
	/// the current one, and OnClickGotoAreaSelect branches on it.
	/// </summary>
	public enum EGameResultState {
		eResult,
		eHoshikuiGet,
		eCostumeGet,
		eCostumeCanPurchase,
		eItemGet,
		eJewelGet,
		eHoshiGet,
		eHoshiGetAfterAreaClear,
		eArea6ClearPresentGet,
		eArea6PerfectClearPresentGet,
		eArea10ClearPresentGet,
		eArea10PerfectClearPresentGet
	};
	
	/// <summary>
	/// Current display state; only eResult shows the result window, header and character, and it is
	/// the state in which the advance button leaves the scene.
	/// </summary>
	private EGameResultState resultState = EGameResultState.eResult;

	
	public GameObject		ResultWindow     	 = null;
	public GameObject		HoshikuiGetWindow    = null;
	public GameObject		CostumeGetWindow     = null;
	public GameObject		CostumeCanPurchaseWindow  = null;
	public	GameObject		ItemGetWindow         = null;
	public	GameObject		HoshiGetWindow         = null;
	public	GameObject		Clear6PresentWindow         = null;
	public	GameObject		JewelGetWindow       = null;

	public	GameObject		Hoshikui             = null;
	public	GameObject		Header               = null;
	public 	GameObject		Footer               = null;

	public	Text		    HoshiTakeNumberText	   = null;
	public	Text		    StaminaNowText	       = null;
	public	Text		    StaminaMaxText	       = null;
	public	Text		    ResultTitleText	       = null;

	public ResultAnimation		resultAnimation  	= null;
	
	// キャラクタゲット演出 
	public	Image 		HoshikuiIcon         = null;
	public	Text 		HoshikuiNameText     = null;
	public	Text 		HoshikuiDescText     = null;
	public	Image 		CostumeIcon1         = null;
	public	Text 		CostumeNameText1     = null;
	public	Image 		CostumeIcon2         = null;
	public	Text 		CostumeNameText2     = null;
	public	Text 		HoshikuiArrivalReasonText = null;

	// プレゼントゲット演出
	public	Text 		ItemNameText1     = null;

	// 星ゲット演出
	public	Text 		HoshiBonusText     = null;
	
	// 共通窓
	public RectTransform CommonWindow		 = null;
	/// <summary>
	/// Holds the most recent CommonWindow copy; each message creates a new one, and its close
	/// handler destroys whichever copy this field references at that moment.
	/// </summary>
	private RectTransform CommonWindowInst   = null;
	private Button        CommonWindowButton = null;

	// 共通窓
	public RectTransform StaminaOutWindow		 = null;
	private RectTransform StaminaOutWindowInst   = null;
	/// <summary>
	/// Buttons of the current stamina-out window; a button's position in this array is the number
	/// passed to OnClickStaminaOut, where only 0 starts a rewarded ad.
	/// </summary>
	private Button[]      StaminaOutWindowButton;


	// 親キャンバスを取得
	public RectTransform CanvasRoot = null;

	// TAKE6プレゼントウィンドウ
	private GameObject    Clear6WindowInst = null;
	/// <summary>
	/// Buttons of the instantiated present window: index 0 opens that present's link, and index 1
	/// advances the reward queue.
	/// </summary>
	private Button[]      Clear6Buttons;
	
	/// <summary>
	/// Pending character rewards: a value of 0 means nothing is pending, so a character at index 0
	/// can never be queued.
	/// </summary>
	private int		getHoshikuiKind;
	private int		purchaseHoshikuiKind;
	/// <summary>
	/// Pending costume rewards use -1 for none, because index 0 is a valid costume.
	/// </summary>
	private int		getCostumeKind;
	private int		purchaseCostumeKind;
	/// <summary>
	/// Costume worn before this result, recorded so OnClickRetakeCostume can switch back after
	/// trying on a new suit.
	/// </summary>
	private int 	retakeCostume;
	private int		getGiftItemKind;
	private int		getJewelKind;
	private int     getAreaBonusHoshi;
	private int     getAfterClearBonusHoshi;
	private int     getAfterClearBonusHoshiPerfect;
	/// <summary>
	/// 0 means no present; 1 means all areas in the group are cleared; 2 means all areas in the
	/// group are perfect.
	/// </summary>
	private int     getClear6Present;
	private int     getClear10Present;
	/// <summary>
	/// Star total currently on screen, which Update moves toward the real global total.
	/// </summary>
	private int     hoshiTotalNumber;

	public Sprite[] CharaSelectIcon;
	public Sprite[] CostumeSelectIcon;
	public Sprite[] CostumeSuitSelectIcon;

	public AudioClip Ok1SE;
	public AudioClip getJingle;
	
	private AudioSource	sound01;
	private AudioSource	sound02;
	/// <summary>
	/// Copy of the star bonus taken before Start resets it to 0, so later header text can still
	/// show the multiplied gain.
	/// </summary>
	private int    BonusBuf;

	public Sprite CharaShopArriveSec;

	public Sprite Clear6Image2;

	public Sprite Clear10Image1;
	public Sprite Clear10Image2;

	// Use this for initialization
	void Start () {
		// The snapshot is taken before getResultItems adds this run's stars, so Update animates
		// from the old total to the new one.
		hoshiTotalNumber = GlobalObject.gGetHoshiNumberTotal;

		resultState = EGameResultState.eResult;
		ChangeMode(resultState);		
		// The selected area and stage are 1-based, while the score and table arrays are indexed
		// from 0.
		int area  = GlobalObject.gSelectedArea - 1;
		int stage = GlobalObject.gSelectedStage - 1;

		// シーン情報
		ResultTitleText.text  =  GlobalObject.gResultTitle;
		HoshiTakeNumberText.text = GlobalObject.gGetHoshiNumberTotal.ToString();
		
		// オーディオ情報
		AudioSource[] sounds = GetComponents<AudioSource>();
		// The object needs at least two AudioSource components: the first plays the OK sound, and
		// the second plays the reward jingle.
		sound01 = sounds[0];
		sound01.clip = Ok1SE;
		sound02 = sounds[1];
		sound02.clip = getJingle;
		
		sound01.volume = GlobalObject.gSEVolume;
		sound02.volume = GlobalObject.gSEVolume;

		int ClearScore           = 0;
		int ClearStageNumber     = 0;
		int PassingAccuracyCount = 0;
		getAreaBonusHoshi        = 0;
		getAfterClearBonusHoshi  = 0;
		getAfterClearBonusHoshiPerfect  = 0;
		getJewelKind = 0;

		// For each stage, a positive score counts it as cleared, and reaching its passing mark
		// counts it as passed; marks sit in one flat array at area * gStageNum + stage. For
		// example, with 4 stages, scores 120, 0, 80, 90 and marks of 100, three stages are cleared
		// and one is passed.
		for ( int i = 0;  i < GlobalObject.gStageNum;  i++ ) {
			int score= GlobalObject.GetScore(area, i);
			ClearScore += score;
			int targetscore = GlobalObject.instance.StagePassingMark[area * GlobalObject.gStageNum + i];
			if ( score > 0 ) ClearStageNumber++;
			if ( score >= targetscore ) PassingAccuracyCount++;
		}
		
		// If every stage passed and the area is not yet at gStageNum+1, it is marked perfect with
		// gStageNum+1, the next area is opened with 1, and the area bonus stars are queued.
		// Because the marker is written here, the bonus is paid only once per area.
		if (PassingAccuracyCount == GlobalObject.gStageNum && GlobalObject.gArea[area] <= GlobalObject.gStageNum) {
			GlobalObject.gArea[area] = GlobalObject.gStageNum+1;
			
			// 次のエリアが選択できるようになる
			if (area+1 < GlobalObject.gAreaNum &&  GlobalObject.gArea[area+1] == 0 ) {
				GlobalObject.gArea[area+1] = 1;
			}
			getAreaBonusHoshi = GlobalObject.instance.AreaClearGetHoshiBonus[area];
		}
		// Reaching gStageClearNum cleared stages unlocks the next area. gArea[area] only ever
		// rises here, to the count of cleared stages; the last area stores its count too.
		if (ClearStageNumber >= GlobalObject.gStageClearNum && GlobalObject.gArea[area] < ClearStageNumber) {
			Debug.Log ("Area Release Check1");
			// The story flag is set only on the pass where the cleared count lands exactly on
			// gStageClearNum from below, and only when another area follows.
			if(ClearStageNumber == GlobalObject.gStageClearNum && GlobalObject.gArea[area] <= GlobalObject.gStageClearNum - 1 && area+1 < GlobalObject.gAreaNum){
				Debug.Log ("Area Release Check2");
				GlobalObject.SetFlag(MenuControl.FlagMemory.eStoryDemo13  , GlobalObject.gSelectedArea+1);
			}
			GlobalObject.gArea[area] = ClearStageNumber;
			
			// 次のエリアが選択できるようになる
			if (area+1 < GlobalObject.gAreaNum && GlobalObject.gArea[area+1] == 0 ) {
				GlobalObject.gArea[area+1] = 1;
			}
		}
		// Having a score on every stage of any area sets the first-boss flag once.
		if (ClearStageNumber >= GlobalObject.gStageNum && GlobalObject.GetFlag(MenuControl.FlagMemory.eFirstBoosClear) == 0) {
			GlobalObject.SetFlag(MenuControl.FlagMemory.eFirstBoosClear, 1);
		}

		// After-clear tracking counts only once the eGetHoshisui flag exists. Each stage's flag is
		// nonzero once cleared again and above 1 when that clear was perfect. When all stages
		// carry the flag, the bonus is Base + perfects × Ex; for example, base 10, Ex 5 and 2
		// perfects give 20. The flags are then reset to 0, so the next round counts from nothing.
		if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshisui) != 0) {
			int afterClearStageNumber   = 0;
			int afterClearPerfectNumber = 0;
			for ( int i = 0;  i < GlobalObject.gStageNum;  i++ ) {
				int afterClearFlag = GlobalObject.GetAfterClearFlag(area, i);
				if (afterClearFlag != 0) {
					afterClearStageNumber++;
					if (afterClearFlag > 1 ) {
						afterClearPerfectNumber++;
					}
				}
			}
			if (afterClearStageNumber == GlobalObject.gStageNum) {
				getAfterClearBonusHoshiPerfect = afterClearPerfectNumber;
				getAfterClearBonusHoshi = GlobalObject.instance.AfterAreaClearGetHoshiBonusBase[area] + getAfterClearBonusHoshiPerfect * GlobalObject.instance.AfterAreaClearGetHoshiBonusEx[area];
				// エリアクリア後フラグを消す
				for ( int i = 0;  i < GlobalObject.gStageNum;  i++ ) {
					GlobalObject.SetAfterClearFlag(area, i, 0);
				}

			}
		}

		// Both tables store a 1-based character number, with 0 for none. The full-clear arrival
		// character takes priority over the unlock character; each is chosen only while its
		// gGetHoshikui entry is still 0.
		int getItemNumber = GlobalObject.instance.HoshikuiGetConditionsAriaUnlock[area];
		int arrivalNumber = GlobalObject.instance.HoshikuiGetConditionsAriaClear[area];
		getHoshikuiKind         = 0;
		purchaseHoshikuiKind    = 0;
		getGiftItemKind         = 0;
		
		// The arrival character is queued as purchasable. It uses the same character window, but
		// with the shop-arrival section image swapped in.
		if ( arrivalNumber > 0 && GlobalObject.gGetHoshikui[arrivalNumber-1] == 0 &&  ClearStageNumber == GlobalObject.gStageNum) {
			purchaseHoshikuiKind = arrivalNumber - 1;
			HoshikuiGetWindow.transform.Find("ResultCharacterGetSec").GetComponent<Image>().sprite = CharaShopArriveSec;
				
			HoshikuiArrivalReasonText.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_007), area+1, GlobalObject.instance.HoshikuiName[purchaseHoshikuiKind]);
		}else if(getItemNumber > 0 && GlobalObject.gGetHoshikui[getItemNumber-1] == 0 && ClearStageNumber >= GlobalObject.gStageClearNum){
			getHoshikuiKind = getItemNumber - 1;

			HoshikuiArrivalReasonText.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_008), area+1, GlobalObject.instance.HoshikuiName[getHoshikuiKind]);
		}
		// プレゼント
		if (area == 0 && ClearStageNumber >= GlobalObject.gStageClearNum && GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikuiBag) == 0) {
			getGiftItemKind = 6;
			ItemNameText1.text = GlobalObject.instance.ItemName[getGiftItemKind - 1];
		}
		
		// The current costume is recorded before any reward can change it, for the retake button.
		retakeCostume = GlobalObject.GetCostume();
		getCostumeKind     	  = -1;
		purchaseCostumeKind    = -1;
		
		// 獲得
		int ariaHalfClear = GlobalObject.instance.CostumeGetConditionsAriaHalfClear[area];
		int ariaAllClear  = GlobalObject.instance.CostumeGetConditionsAriaAllClear[area];
		// すでに手に入れているかどうか
		if (ariaAllClear > 0
		    && (GlobalObject.gGetCostumeSuit[ariaAllClear - 1] == 0 || GlobalObject.gGetCostumeSuit[ariaAllClear - 1] == 1)
		    && ClearStageNumber >= GlobalObject.gStageClearNum) {
			getCostumeKind = ariaAllClear - 1;
		}else if (ariaHalfClear > 0 && GlobalObject.gGetCostumeSuit[ariaHalfClear - 1] == 0 && ClearStageNumber >= 3) {
			purchaseCostumeKind = ariaHalfClear - 1;
		}
		
		int ClearAria = 0;
		int ClearPerfectAria = 0;
		
		// This one-time flag is set when each of the first four areas has at least gStageClearNum
		// cleared stages.
		if ( GlobalObject.GetFlag(MenuControl.FlagMemory.eClear1st4AriaAnd12) == 0 ) {
			for ( int i =0; i < 4; i++ ) {
				if ( GlobalObject.gArea[i] >= GlobalObject.gStageClearNum ) ClearAria++;
			}
			if ( ClearAria == 4 ) {
				GlobalObject.SetFlag(MenuControl.FlagMemory.eClear1st4AriaAnd12, 1);
			}
		}
		
		ClearAria = 0;
		ClearPerfectAria = 0;
		getClear6Present = 0;
		// Across the first six areas, a cleared area has gArea >= gStageClearNum, and a perfect
		// area holds the gStageNum+1 marker. The perfect check runs second, so when both flags are
		// still unset and all six areas are perfect, the value ends at 2 and both flags are set in
		// the same pass.
		for (int i =0; i < 6; i++) {
			if ( GlobalObject.gArea[i] >= GlobalObject.gStageClearNum ) ClearAria++;
			if ( GlobalObject.gArea[i] == GlobalObject.gStageNum + 1 ) ClearPerfectAria++;
		}

		if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikuiPlayFatigues) == 0 && ClearAria == 6) {
			getClear6Present = 1;
			GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikuiPlayFatigues, 1);
		}

		if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikuiPlayThanks) == 0 && ClearPerfectAria == 6) {
			getClear6Present = 2;
			GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikuiPlayThanks, 1);
		}

		ClearAria = 0;
		ClearPerfectAria = 0;
		// The same cleared and perfect test is repeated over the four areas at indices 6 to 9, for
		// the second present pair.
		for (int i =6; i < 10; i++) {
			Debug.Log("Area " + (i+1).ToString() + " : [" + GlobalObject.gArea[i] + "]");
			if ( GlobalObject.gArea[i] >= GlobalObject.gStageClearNum ) ClearAria++;
			if ( GlobalObject.gArea[i] == GlobalObject.gStageNum + 1 ) ClearPerfectAria++;
		}
		Debug.Log("AREA 10 SCORE " + ClearAria.ToString() + "," + ClearPerfectAria.ToString());
		getClear10Present = 0;
		if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikuiSugarCoated) == 0 && ClearAria == 4) {
			getClear10Present = 1;
			GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikuiSugarCoated, 1);
		}
		
		if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikuiChocolate) == 0 && ClearPerfectAria == 4) {
			getClear10Present = 2;
			GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikuiChocolate,  1);
		}

		// This must run after every pending value above is decided and before ChangeResultDisplay
		// zeroes them, because it reads them to update GlobalObject.
		getResultItems();

		// If a reward pop-up is shown, the header text and star animation wait until
		// OnClickGotoAreaSelect returns to eResult.
		resultState = ChangeResultDisplay();
		if (resultState == EGameResultState.eResult) {

			// プラスボーナス
			Text[] childs = Header.GetComponentsInChildren<Text>();
			foreach (Text tx in childs) {
				if (tx.name == "StarBonusNum") {
					if (GlobalObject.gHoshiGetBonusByItem > 0 ||  GlobalObject.GetHoshiBonus() > 0) {
						// The header shows stars × (item bonus + star bonus) when either bonus is
						// positive, and the plain star count otherwise. For example, 5 stars with
						// bonuses 1 and 2 show "+15".
						tx.text = "+" + ((GlobalObject.gHoshiGetBonusByItem + GlobalObject.GetHoshiBonus()) * GlobalObject.GetHoshiNumber()).ToString();
					}else{
						tx.text = "+" + GlobalObject.GetHoshiNumber().ToString();
					}
				}
			}


			// 星獲得演出
			ResultTitleText.text  =  GlobalObject.gResultTitle;
            // The animation gets the stage's passing mark, the stars earned this run and the stage
            // score.
            resultAnimation.Setup(GlobalObject.instance.StagePassingMark[area * GlobalObject.gStageNum + stage], GlobalObject.GetHoshiNumber(), GlobalObject.GetScore(area,stage));
            
        }
        
        // サバイバルスタートフラグセット
        if (GlobalObject.GetFlag(MenuControl.FlagMemory.StartSurvival) == 0) {
			GlobalObject.SetFlag(MenuControl.FlagMemory.StartSurvival, 1);
		}
		// The bonus is copied before being cleared, because OnClickGotoAreaSelect rebuilds the
		// same header text later. SaveGameData then stores every change made in Start.
		BonusBuf = GlobalObject.GetHoshiBonus();
            GlobalObject.SetHoshiBonus (0);       // ボーナスを解除
		GlobalObject.instance.SaveGameData();

	}

	// Update is called once per frame
	void Update () {
		// The step size shrinks as the gap closes: more than 1000 moves 100 per frame, more than
		// 100 moves 10, and anything else moves 1. For example, a gap of 1500 takes 5 frames of
		// 100, then 90 frames of 10, then 100 frames of 1. The final value is clamped to the real
		// total.
		HoshiTakeNumberText.text = GlobalObject.gGetHoshiNumberTotal.ToString();
		if (hoshiTotalNumber < GlobalObject.gGetHoshiNumberTotal) {
			int count = GlobalObject.gGetHoshiNumberTotal - hoshiTotalNumber;

			if (count > 1000) {
				hoshiTotalNumber += 100;
				
			} else	if (count > 100) {
				hoshiTotalNumber += 10;
			} else {
				hoshiTotalNumber += 1;
			}
			if (hoshiTotalNumber > GlobalObject.gGetHoshiNumberTotal) {
				hoshiTotalNumber = GlobalObject.gGetHoshiNumberTotal;
			}
		}

		HoshiTakeNumberText.text = hoshiTotalNumber.ToString();
		// GainStamina(0) changes nothing, so it serves to read the current stamina.
		StaminaNowText.text    = GlobalObject.GainStamina(0).ToString();
		StaminaMaxText.text    = "/" + GlobalObject.GainStaminaMax().ToString();
		
	}
	
	/// <summary>
	/// Called by the main advance button, and also by button 1 of every present window. From
	/// eResult it clears the bonus and loads the Menu scene. From a pop-up it closes that pop-up
	/// and shows the next one.
	/// </summary>
	public void OnClickGotoAreaSelect () {
		switch (resultState) {
		case EGameResultState.eResult:
			if (GlobalObject.GetFlag(MenuControl.FlagMemory.eStoryDemo13) == 0) {
				GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeStageSelect;
			}else{
				GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeAreaSelect;
			}
			
			GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeStageSelect;
			GlobalObject.SetHoshiBonus (0);      
			SceneManager.LoadScene("Menu");
			break;
		default:
			if (resultState == EGameResultState.eArea6ClearPresentGet || 
			    resultState == EGameResultState.eArea6PerfectClearPresentGet ||
			    resultState == EGameResultState.eArea10ClearPresentGet ||
			    resultState == EGameResultState.eArea10PerfectClearPresentGet ) {
				// A present window is an instantiated copy rather than a toggled object, so it is
				// unhooked and destroyed here. A common message window then opens over the next
				// state.
				Clear6Buttons[0].onClick.RemoveAllListeners();
				Clear6Buttons[1].onClick.RemoveAllListeners();
				Destroy(Clear6WindowInst.gameObject);
				CommonWindowInst = Instantiate(CommonWindow);
				CommonWindowInst.SetParent(CanvasRoot, false);
				
				// Text差し替え
				Text[] texts = CommonWindowInst.GetComponentsInChildren<Text>();
				foreach (Text tx in texts) {
					if (tx.name == "CommonMesText") {
						tx.text = SystemText.instance.GetText(SystemText.ID.TEXT_009);
					}
				}
				
				// Button設定
				CommonWindowButton = CommonWindowInst.GetComponentInChildren<Button>();
				CommonWindowButton.onClick.AddListener(() => OnClickCloseCommonWindow());
				
			}
			SoundManager.instance.PlaySE(MenuControl.ESEID.OK1);	
			// The gift character and costume stay pending while their pop-up shows, for the take-along
			// and wear buttons; they are cleared as that pop-up closes.
			if (resultState == EGameResultState.eHoshikuiGet) getHoshikuiKind = 0;
			if (resultState == EGameResultState.eCostumeGet) getCostumeKind = -1;
			// This advances to the next pending reward. Once none remain, the plain result view
			// returns and gets the header and animation that Start skipped.
			resultState = ChangeResultDisplay();
			if (resultState == EGameResultState.eResult) {
				
				int area  = GlobalObject.gSelectedArea - 1;
				int stage = GlobalObject.gSelectedStage - 1;
				// プラスボーナス
				Text[] childs = Header.GetComponentsInChildren<Text>();
				foreach (Text tx in childs) {
					if (tx.name == "StarBonusNum") {
						// BonusBuf is used here because Start has already reset the global star
						// bonus to 0.
						if (GlobalObject.gHoshiGetBonusByItem > 0 || BonusBuf > 0) {
							tx.text = "+" + ((GlobalObject.gHoshiGetBonusByItem + BonusBuf) * GlobalObject.GetHoshiNumber()).ToString();
						}else{
							tx.text = "+" + GlobalObject.GetHoshiNumber().ToString();
						}
					}
				}
				
				// 星獲得演出
				ResultTitleText.text  =  GlobalObject.gResultTitle;
                resultAnimation.Setup(GlobalObject.instance.StagePassingMark[area * GlobalObject.gStageNum + stage], GlobalObject.GetHoshiNumber(), GlobalObject.GetScore(area,stage));
                
            }
        break;
		}			
	}

	/// <summary>
	/// This acts only while a gift character is pending, which is only during its pop-up. The
	/// purchasable character path never sets getHoshikuiKind, so this does nothing there.
	/// </summary>
	public void OnClickBringHoshikui () {
		if (getHoshikuiKind  > 0 ) {
			SoundManager.instance.PlaySE(MenuControl.ESEID.OK1);
			GlobalObject.SetHoshikui(getHoshikuiKind);
		}
	}

	/// <summary>
	/// This acts only while the all-clear costume is pending, which ends when its pop-up closes.
	/// </summary>
	public void OnClickChangeCostume () {
		if (getCostumeKind  >= 0 ) {
			SoundManager.instance.PlaySE(MenuControl.ESEID.OK1);
			GlobalObject.SetCostume(getCostumeKind);
		}
	}

	/// <summary>
	/// Switches back to the costume recorded in Start.
	/// </summary>
	public void OnClickRetakeCostume () {
		SoundManager.instance.PlaySE(MenuControl.ESEID.OK1);
		GlobalObject.SetCostume(retakeCostume);
	}

	/// <summary>
	/// Retrying needs at least one stamina. If no item bonus is held, one stamina is spent and the
	/// run bonus is cleared; otherwise the item bonus carries into the next run and no stamina is
	/// spent. The stage scene is reloaded by name, or "Game" when no name is set.
	/// </summary>
	public void OnClickRetry () {
		if (GlobalObject.GainStamina(0) > 0) {
			SoundManager.instance.PlaySE(MenuControl.ESEID.OK1);
			SoundManager.instance.StopBGM();
			if (GlobalObject.GetHoshiBonusByItem() == 0) {
				GlobalObject.gHoshiGetBonusByItem = 0;
				GlobalObject.GainStamina(-1);
			}else{
				GlobalObject.gHoshiGetBonusByItem = GlobalObject.GetHoshiBonusByItem();
			}
            GlobalObject.SetHoshiBonus (0);
            if (GlobalObject.gStageName == null) {
				SceneManager.LoadScene("Game");
			} else {
				SceneManager.LoadScene(GlobalObject.gStageName);
			}
		}else{
			SetStaminaOutWindow();
		}
	}

	/// <summary>
	/// Listeners are removed before the window is destroyed, and CommonWindowButton keeps pointing
	/// at the destroyed button until the next window replaces it.
	/// </summary>
	public void OnClickCloseCommonWindow () {
		CommonWindowButton.onClick.RemoveAllListeners();
		Destroy(CommonWindowInst.gameObject);
	}

	/// <summary>
	/// A new window is instantiated on each call. tempint gives each lambda its own copy of the
	/// index; capturing count itself would hand every button the final count.
	/// </summary>
	public void SetStaminaOutWindow () {
		StaminaOutWindowInst = Instantiate(StaminaOutWindow);
		StaminaOutWindowInst.SetParent(CanvasRoot, false);
		StaminaOutWindowButton = StaminaOutWindowInst.GetComponentsInChildren<Button>();
		int count = 0;
		foreach ( Button bt  in StaminaOutWindowButton) {
			int tempint = count;
			bt.onClick.AddListener(() => OnClickStaminaOut(tempint));
			count++;
		}
	}
	
	/// <summary>
	/// Any button closes the dialog, and only button 0 starts the ad. The success callback adds
	/// RewardedAdStamina and saves; the failure callback schedules the warning.
	/// </summary>
	public void OnClickStaminaOut (int n) {
		SoundManager.instance.PlaySE(MenuControl.ESEID.OK1);
		foreach ( Button bt  in StaminaOutWindowButton) {
			bt.onClick.RemoveAllListeners();
		}
		Destroy(StaminaOutWindowInst.gameObject);
		if (n == 0 ) {
			GlobalObject.instance.SetRewardAfter(() =>
			{
				GlobalObject.GainStamina(GlobalObject.instance.RewardedAdStamina);
				GlobalObject.instance.SaveGameData();
			}, () =>
			{ 
				RewardErrorWarning();
			});
			GlobalObject.instance.ShowRewardedAd();
			
		}
	}

	public void RewardErrorWarning () {
		StartCoroutine(_RewardErrorWarning ());
	}

	/// <summary>
	/// After the short delay, the warning waits until no other window is flagged open. It then
	/// shows TEXT_010, and closing it reopens the stamina-out dialog.
	/// </summary>
	IEnumerator _RewardErrorWarning() {
		yield return new WaitForSeconds(0.25f);	// このコールバックがボタンよりもあとに呼ばれることがあるようので、ちょっと待つ（iOSの仕様？）

		// 他のウィンドウを抑制
		while (GlobalObject.instance.bIsWindow) {
			yield return null;
		}

		CommonWindowInst = Instantiate(CommonWindow);
		CommonWindowInst.SetParent(CanvasRoot, false);
		
		// Text差し替え
		Text[] txt = CommonWindowInst.GetComponentsInChildren<Text>();
		foreach (Text tx in txt) {
			if (tx.name == "CommonMesText") {
				tx.text = SystemText.instance.GetText(SystemText.ID.TEXT_010);
			}
		}
		
		// Button設定
		CommonWindowButton = CommonWindowInst.GetComponentInChildren<Button>();
		CommonWindowButton.onClick.AddListener(() => OnClickCloseCommonWindowRewardError());

	}

	/// <summary>
	/// Closing the ad error returns the player to the stamina-out choices instead of the bare
	/// result screen.
	/// </summary>
	public void OnClickCloseCommonWindowRewardError () {
		SoundManager.instance.PlaySE(MenuControl.ESEID.OK1);
		CommonWindowButton.onClick.RemoveAllListeners();
		Destroy(CommonWindowInst.gameObject);
		SetStaminaOutWindow();
	}
	
	/// <summary>
	/// Shows the next pending reward pop-up and returns its state, in a fixed order: character,
	/// purchasable character, costume, purchasable costume, gift item, area bonus stars,
	/// after-clear bonus stars, 6-area present, 10-area present. Each branch clears its own pending
	/// value (the gift character and costume are cleared by OnClickGotoAreaSelect as their pop-up
	/// closes), so calling this repeatedly walks through the queue until eResult.
	/// </summary>
	public EGameResultState ChangeResultDisplay() {

		if (getHoshikuiKind  > 0 ) {
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eHoshikuiGet;
			ChangeMode(resultState);
			HoshikuiIcon.sprite = CharaSelectIcon[getHoshikuiKind];
			HoshikuiNameText.text = GlobalObject.instance.HoshikuiName[getHoshikuiKind];
			HoshikuiDescText.text = GlobalObject.instance.HoshikuiDesc[getHoshikuiKind];
			return resultState;
		}else if (purchaseHoshikuiKind  > 0 ) {
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eHoshikuiGet;
			ChangeMode(resultState);
			HoshikuiIcon.sprite = CharaSelectIcon[purchaseHoshikuiKind];
			HoshikuiNameText.text = GlobalObject.instance.HoshikuiName[purchaseHoshikuiKind];
			HoshikuiDescText.text = GlobalObject.instance.HoshikuiDesc[purchaseHoshikuiKind];
			purchaseHoshikuiKind = 0;
			return resultState;
		}else if (getCostumeKind >= 0) {
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eCostumeGet;
			ChangeMode(resultState);
			CostumeIcon1.sprite = CostumeSuitSelectIcon[getCostumeKind];
			CostumeNameText1.text = GlobalObject.instance.CostumeSuitName[getCostumeKind];
			return resultState;
		}else if (purchaseCostumeKind >= 0) {
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eCostumeCanPurchase;
			ChangeMode(resultState);
			CostumeIcon2.sprite = CostumeSuitSelectIcon[purchaseCostumeKind];
			CostumeNameText2.text = GlobalObject.instance.CostumeSuitName[purchaseCostumeKind];
			purchaseCostumeKind = -1;
			return resultState;
		}else if (getGiftItemKind  > 0 ) {
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eItemGet;
			ChangeMode(resultState);
			ItemNameText1.text = GlobalObject.instance.ItemName[getGiftItemKind - 1];
			getGiftItemKind = 0;
			return resultState;
		}else if (getAreaBonusHoshi  > 0 ) {
			// エリア獲得ボーナス星
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eHoshiGet;
			ChangeMode(resultState);
			// Every text in the star window other than the two named ones is blanked, so leftover
			// bonus lines from the after-clear variant never show on the plain area bonus.
			Text[] childs = HoshiGetWindow.GetComponentsInChildren<Text>();
			foreach (Text tx in childs) {
				if (tx.name == "ResultStarGet_Name") {
					tx.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_011), getAreaBonusHoshi);
				}else if (tx.name == "ResultStarGet_Text") {
					tx.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_012), GlobalObject.gSelectedArea);
				}else{
					tx.text = string.Empty;
				}
			}
			getAreaBonusHoshi = 0;
			return resultState;
		}else if (getAfterClearBonusHoshi  > 0 ) {
			// エリアクリア後ボーナス星
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eHoshiGetAfterAreaClear;
			ChangeMode(resultState);
			Text[] childs = HoshiGetWindow.GetComponentsInChildren<Text>();
			foreach (Text tx in childs) {
				if (tx.name == "ResultStarGet_Name") {
					tx.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_011), getAfterClearBonusHoshi);
				}else if (tx.name == "ResultStarGet_Text") {
					tx.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_013), GlobalObject.gSelectedArea);
				}else if (tx.name == "ResultStarGet_bonusTextSec") {
					tx.text = SystemText.instance.GetText(SystemText.ID.TEXT_014);
				}else if (tx.name == "ResultStarGet_bonusTextValue") {
					// TEXT_015 receives the base, the per-perfect amount and the perfect count,
					// the same three terms Start summed into the bonus.
					tx.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_015), GlobalObject.instance.AfterAreaClearGetHoshiBonusBase[GlobalObject.gSelectedArea-1],  GlobalObject.instance.AfterAreaClearGetHoshiBonusEx[GlobalObject.gSelectedArea-1], getAfterClearBonusHoshiPerfect.ToString());
				}
			}
			getAfterClearBonusHoshi = 0;
			return resultState;
		}else if (getClear6Present == 1){
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eArea6ClearPresentGet;
			ChangeMode(resultState);
			getClear6Present = 0;
			return resultState;
		}else if (getClear6Present == 2){
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eArea6PerfectClearPresentGet;
			ChangeMode(resultState);
			getClear6Present = 0;
			return resultState;
		}else if (getClear10Present == 1){
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eArea10ClearPresentGet;
			ChangeMode(resultState);
			getClear10Present = 0;
			return resultState;
		}else if (getClear10Present == 2){
			sound02.PlayOneShot(sound02.clip);
			resultState = EGameResultState.eArea10PerfectClearPresentGet;
			ChangeMode(resultState);
			getClear10Present = 0;
			return resultState;
		}else{
			ChangeMode(EGameResultState.eResult);
			return EGameResultState.eResult;
		}
	}

	/// <summary>
	/// Each fixed window is active only in its own mode, and the footer is turned off in every
	/// mode. The four present modes instead instantiate a new copy of Clear6PresentWindow under
	/// CanvasRoot, which OnClickGotoAreaSelect later destroys. The 6-area clear copy keeps the
	/// prefab's text and image; the other three swap them by child name.
	/// </summary>
	private void ChangeMode(EGameResultState mode) {

		if (mode == EGameResultState.eResult) {
			ResultWindow.SetActive(true);
			Header.SetActive(true);
			Hoshikui.SetActive(true);
		}else{
			ResultWindow.SetActive(false);
			Header.SetActive(false);
			Hoshikui.SetActive(false);
		}

		if (mode == EGameResultState.eHoshikuiGet) {
			HoshikuiGetWindow.SetActive(true);
			Footer.SetActive(false);
		}else{
			HoshikuiGetWindow.SetActive(false);
			Footer.SetActive(false);
		}
		
		if (mode == EGameResultState.eCostumeGet) {
			CostumeGetWindow.SetActive(true);
		}else{
			CostumeGetWindow.SetActive(false);
		}
		
		if (mode == EGameResultState.eCostumeCanPurchase) {
			CostumeCanPurchaseWindow.SetActive(true);
		}else{
			CostumeCanPurchaseWindow.SetActive(false);
		}
		
		if (mode == EGameResultState.eItemGet) {
			ItemGetWindow.SetActive(true);
		}else{
			ItemGetWindow.SetActive(false);
		}

		if (mode == EGameResultState.eJewelGet) {
			JewelGetWindow.SetActive(true);
		}else{
			JewelGetWindow.SetActive(false);
		}

		if (mode == EGameResultState.eHoshiGet || mode == EGameResultState.eHoshiGetAfterAreaClear) {
			HoshiGetWindow.SetActive(true);
		}else{
			HoshiGetWindow.SetActive(false);
		}

		if (mode == EGameResultState.eArea6ClearPresentGet) {

			Clear6WindowInst = Instantiate(Clear6PresentWindow);
			Clear6WindowInst.transform.SetParent(CanvasRoot, false);
			Clear6WindowInst.gameObject.SetActive(true);
			
			Clear6Buttons = Clear6WindowInst.GetComponentsInChildren<Button>();
			// Button 0 opens the present link, and button 1 continues through the queue as the
			// main advance button does.
			Clear6Buttons[0].onClick.AddListener(() =>  OnClickJumpURL( GlobalObject.instance.Area6ClearPresentGetUrl));
			Clear6Buttons[1].onClick.AddListener(() => OnClickGotoAreaSelect());
		}
		
		if (mode == EGameResultState.eArea6PerfectClearPresentGet) {
			
			Clear6WindowInst = Instantiate(Clear6PresentWindow);
			Clear6WindowInst.transform.SetParent(CanvasRoot, false);
			Clear6WindowInst.gameObject.SetActive(true);
			
			// Text差し替え
			Text[] texts = Clear6WindowInst.GetComponentsInChildren<Text>();
			foreach (Text tx in texts) {
				if (tx.name == "WallPaperPresentText") {
					tx.text = SystemText.instance.GetText(SystemText.ID.TEXT_004);
				}
			}
			// Image差し替え
			Image[] imgs = Clear6WindowInst.GetComponentsInChildren<Image>();
			foreach (Image im in imgs) {
				if (im.name == "WallPaperPresentImg") {
					im.sprite = Clear6Image2;
				}
			}
			
			Clear6Buttons = Clear6WindowInst.GetComponentsInChildren<Button>();
			Clear6Buttons[0].onClick.AddListener(() =>  OnClickJumpURL( GlobalObject.instance.Area6PerfectClearPresentGetUrl));
			Clear6Buttons[1].onClick.AddListener(() => OnClickGotoAreaSelect());
		}

		if (mode == EGameResultState.eArea10ClearPresentGet) {
			
			Clear6WindowInst = Instantiate(Clear6PresentWindow);
			Clear6WindowInst.transform.SetParent(CanvasRoot, false);
			Clear6WindowInst.gameObject.SetActive(true);
			
			// Text差し替え
			Text[] texts = Clear6WindowInst.GetComponentsInChildren<Text>();
			foreach (Text tx in texts) {
				if (tx.name == "WallPaperPresentText") {
					tx.text = SystemText.instance.GetText(SystemText.ID.TEXT_005);
				}
			}
			// Image差し替え
			Image[] imgs = Clear6WindowInst.GetComponentsInChildren<Image>();
			foreach (Image im in imgs) {
				if (im.name == "WallPaperPresentImg") {
					im.sprite = Clear10Image1;
				}
			}
			
			Clear6Buttons = Clear6WindowInst.GetComponentsInChildren<Button>();
			Clear6Buttons[0].onClick.AddListener(() =>  OnClickJumpURL( GlobalObject.instance.Area10ClearPresentGetUrl));
			Clear6Buttons[1].onClick.AddListener(() => OnClickGotoAreaSelect());
		}
		
		if (mode == EGameResultState.eArea10PerfectClearPresentGet) {
			
			Clear6WindowInst = Instantiate(Clear6PresentWindow);
			Clear6WindowInst.transform.SetParent(CanvasRoot, false);
			Clear6WindowInst.gameObject.SetActive(true);
			
			// Text差し替え
			Text[] texts = Clear6WindowInst.GetComponentsInChildren<Text>();
			foreach (Text tx in texts) {
				if (tx.name == "WallPaperPresentText") {
					tx.text = SystemText.instance.GetText(SystemText.ID.TEXT_006);
				}
			}
			// Image差し替え
			Image[] imgs = Clear6WindowInst.GetComponentsInChildren<Image>();
			foreach (Image im in imgs) {
				if (im.name == "WallPaperPresentImg") {
					im.sprite = Clear10Image2;
				}
			}
			
			Clear6Buttons = Clear6WindowInst.GetComponentsInChildren<Button>();
			Clear6Buttons[0].onClick.AddListener(() =>  OnClickJumpURL( GlobalObject.instance.Area10PerfectClearPresentGetUrl));
			Clear6Buttons[1].onClick.AddListener(() => OnClickGotoAreaSelect());
		}

	}
	
	/// <summary>
	/// Rewards are written as states: 2 for a received character or suit and 1 for a purchasable
	/// one. First-time flags are set, the gift item and bonus stars are added, and this run's stars
	/// are added with their multiplier.
	/// </summary>
	private void getResultItems() {
		
		if (getHoshikuiKind > 0) {
			GlobalObject.gGetHoshikui[getHoshikuiKind] = 2;
			
			if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikui) == 0) {
				GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikui, 1);
			}
		}
		if (purchaseHoshikuiKind > 0) {
			GlobalObject.gGetHoshikui[purchaseHoshikuiKind] = 1;
			
			if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetHoshikui) == 0) {
				GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikui, 1);
			}
		}
		
		if (getCostumeKind >= 0) {
			GlobalObject.gGetCostumeSuit[getCostumeKind] = 2;
			GlobalObject.GetCostumeSuit(getCostumeKind,GlobalObject.ECostumeGetStasus.eCostumeGetHave);
			
			if (GlobalObject.GetFlag(MenuControl.FlagMemory.eGetCostume) == 0) {
				GlobalObject.SetFlag(MenuControl.FlagMemory.eGetCostume, 1);
			}
		}
		if (purchaseCostumeKind >= 0) {
			GlobalObject.gGetCostumeSuit[purchaseCostumeKind] =  1;
		}
		
		if (getGiftItemKind > 0 ) {
			GlobalObject.AddItem(getGiftItemKind - 1);
			GlobalObject.SetFlag(MenuControl.FlagMemory.eGetHoshikuiBag, 1);
		}

		if (getAreaBonusHoshi > 0 ) {
			GlobalObject.gGetHoshiNumberTotal += getAreaBonusHoshi;
		}

		if (getAfterClearBonusHoshi > 0 ) {
			GlobalObject.gGetHoshiNumberTotal += getAfterClearBonusHoshi;
		}

		// The multiplier is item bonus plus star bonus when either is positive, and 1 otherwise.
		// For example, 4 stars with item bonus 2 and no star bonus add 8, the same figure the
		// header shows.
		if (GlobalObject.gHoshiGetBonusByItem > 0) {
			if (GlobalObject.GetHoshiBonus() > 0) {
				GlobalObject.gGetHoshiNumberTotal += GlobalObject.GetHoshiNumber() * (GlobalObject.gHoshiGetBonusByItem + GlobalObject.GetHoshiBonus());
			} else {
				GlobalObject.gGetHoshiNumberTotal += GlobalObject.GetHoshiNumber() *  GlobalObject.gHoshiGetBonusByItem;
			}
		}else if (GlobalObject.GetHoshiBonus() > 0) {
			GlobalObject.gGetHoshiNumberTotal += GlobalObject.GetHoshiNumber() * GlobalObject.GetHoshiBonus();
		}else {
            GlobalObject.gGetHoshiNumberTotal += GlobalObject.GetHoshiNumber();
		}

	}
	/// <summary>
	/// Starts the share coroutine, which runs across several frames.
	/// </summary>
	public void OnClickShare(){
		StartCoroutine(Share());
	}

	/// <summary>
	/// The old screenshot is deleted first, so the existence check below can only succeed on the
	/// new capture. The capture is taken after end of frame, so the finished frame is saved.
	/// </summary>
	private IEnumerator Share() {
		string file_name = "screenshot.png";

		string text = SystemText.instance.GetText(SystemText.ID.TEXT_062);
		string url = "http://www.game-site.example/smartphone/hoshikui/";
		string texture_url = Application.persistentDataPath + "/" + file_name;

		File.Delete(texture_url);
		yield return new WaitForEndOfFrame();

		Application.CaptureScreenshot(file_name);    
				
		yield return new WaitForEndOfFrame();
		
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		// 画像確認
		float latency = 0.0f;
		float latencyLimit = 5.0f;
		// The check polls once per frame, summing frame times, for up to five seconds, looking for
		// the file under persistentDataPath.
		while (latency < latencyLimit) {
			if (File.Exists(texture_url)) {
				break;
			}
			latency += Time.deltaTime;
			yield return null;
		}
		// If the file never shows up within five seconds the share is dropped silently, and the
		// activity indicator started above is stopped.
		if (latency >= latencyLimit) {
			Handheld.StopActivityIndicator();
			yield break;
		}
		// ファイル容量チェック
		long filesize = 0;
		// Waiting for a nonzero length means the share starts only once the file has content, not
		// as soon as its name exists.
		while (filesize == 0) {
			yield return null;
			System.IO.FileInfo fi = new System.IO.FileInfo(texture_url);
    		if( fi != null ){
				filesize = fi.Length;					
			}

		}

		Handheld.StopActivityIndicator();
		// Shares the localized text, the site link and the path of the saved screenshot.
		SocialConnector.Share(text, url, texture_url);
	}

	/// <summary>
	/// Used by button 0 of the present windows, each bound to its own link from GlobalObject.
	/// </summary>
	public void OnClickJumpURL (string url) {
		Application.OpenURL(url);
	}
	
}
