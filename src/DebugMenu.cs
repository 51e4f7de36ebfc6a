/*
 * Unity debug screen that edits the game's progress state, held in static GlobalObject members,
 * and shows it through button colors and text labels. Start gives each child button of the area,
 * stage, character, costume and costume-suit panels a click listener that passes the button's
 * position in GetComponentsInChildren order, then paints every panel. Each click handler changes
 * GlobalObject state and then calls the matching Update*Menu to repaint from that state.
 * ChangeMenuVisuble shows one group of panels per DebugMode, and Update refreshes the clock labels
 * every frame. SelectArea is shared state: stage clicks and stage coloring both act on the area
 * clicked last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class DebugMenu : MonoBehaviour
{
	/// <summary>
	/// Panel roots whose child buttons are indexed in hierarchy order, so a button's position is
	/// the array index it edits.
	/// </summary>
	public GameObject	AreaSettingMenu;
	public GameObject	StageSettingMenu;
	public GameObject	CharacterSettingMenu;
	public GameObject	CostumeSettingMenu;
	public GameObject	CostumeSuitSettingMenu;
	public GameObject	TimeDaysSettingMenu;
	public GameObject	FlagsSettingMenu;
	public Button		AllCharacterButton;
	public Button		AllCostumeButton;

	public Text			StaminaLastRecoveryTime;
	public Text			StaminaNowTime;
	public Text			GameStartTime;
	public Text			StaminaText;
	public Text			StarText;
	public Text			DateTimeText;

	/// <summary>
	/// Area whose stages the stage panel shows and edits; starts at 0 and is reset to 0 by
	/// InitializeGameData.
	/// </summary>
	int					SelectArea;//!< 選択エリア
	int					SelectStage;//!< 選択ステージ
	int					SelectCharacter;//!< 選択キャラ
	int					SelectCostume;//!< 選択衣装

	public Text			DailyBonusDay;
	public Text			DailyBonusContinue;

	/// <summary>
	/// Each value picks which panels ChangeMenuVisuble leaves active.
	/// </summary>
	public enum EDebugState
	{
		eAreaStage,
		eCharacter,
		eCostume,
		eStamina,
		eFlags,
	};
	EDebugState		DebugMode;//!< デバックモードの状態



	// Use this for initialization
	void Start ()
	{
		DebugMode = EDebugState.eAreaStage;

		// AreaSettingMenu Button Set
		var	Buttons = AreaSettingMenu.GetComponentsInChildren<Button>();
		int			index;
		index = 0;
		foreach(var bt in Buttons)
		{
			// A fresh copy per iteration gives each listener its own value; capturing index
			// directly would hand every listener the final count.
			var temp_index = index;
			bt.onClick.AddListener(()=>{ OnClickSetAreaSetting(temp_index); });
			index++;
		}
		// Paints the area panel once its listeners are attached; the stage panel below likewise
		// starts on area 0.
		UpdateAreaMenu();


		// StageSettingMenu Button Set
		Buttons = StageSettingMenu.GetComponentsInChildren<Button>();
		index = 0;
		foreach(var bt in Buttons)
		{
			var temp_index = index;
			bt.onClick.AddListener(()=>{ OnClickSetStageSetting(temp_index); });
			index++;
		}
		UpdateStageMenu();


		// CharacterSettingMenu Button Set
		Buttons = CharacterSettingMenu.GetComponentsInChildren<Button>();
		index = 0;
		foreach(var bt in Buttons)
		{
			var temp_index = index;
			bt.onClick.AddListener(()=>{ OnClickSetCharacterSetting(temp_index); });
			index++;
		}
		UpdateCharacterMenu();


		// CostumeSettingMenu Button Set
		Buttons = CostumeSettingMenu.GetComponentsInChildren<Button>();
		index = 0;
		foreach(var bt in Buttons)
		{
			var temp_index = index;
			bt.onClick.AddListener(()=>{ OnClickSetCostumeSetting(temp_index); });
			index++;
		}
		UpdateCostumeMenu();


		// CostumeSuitSettingMenu Button Set
		Buttons = CostumeSuitSettingMenu.GetComponentsInChildren<Button>();
		index = 0;
		foreach(var bt in Buttons)
		{
			var temp_index = index;
			bt.onClick.AddListener(()=>{ OnClickSetCostumeSuitSetting(temp_index); });
			index++;
		}
		UpdateCostumeSuitMenu();
		
		// These two views have no listeners of their own here; they are only painted.
		UpdateTimeDayMenu();
		UpdateFlagsMenu();

		//debugMenu
		ChangeMenuVisuble(DebugMode);
	}

	void InitializeGameData()
	{
		GlobalObject.InitializeGameData();	// クリアデータと選択データを消す

		SelectArea = 0;
		SelectStage = 0;
		SelectCharacter = 0;
		SelectCostume = 0;

		// The chained assignment sets both the current and maximum stamina to 7.
		GlobalObject.gStamina = GlobalObject.gStaminaMax = 7;	// スタミナMAX設定（普通は7です）
		GlobalObject.ResetStaminaRecoveryTime();				// スタミナ回復時間リセット

		//	ジュエルを持っていない状態にする
		GlobalObject.gJewel = 0;

		// Every view is repainted because the reset changed the state behind all of them.
		UpdateAreaMenu();
		UpdateStageMenu();
		UpdateCharacterMenu();
		UpdateCostumeMenu();
		UpdateCostumeSuitMenu();
		UpdateTimeDayMenu	();
		UpdateFlagsMenu		();
	}
	
	void UpdateAreaMenu()
	{
		// Button i shows gArea[i], so gArea needs at least as many entries as the panel has
		// buttons.
		var Buttons = AreaSettingMenu.GetComponentsInChildren<Button>();
		int			index;
		index = 0;
		foreach(var bt in Buttons)
		{
			var		colors = bt.colors;
			// A value above 0 marks the area as open (cyan); 0 or below shows dark grey.
			if( GlobalObject.gArea[ index ] > 0 )
			{
				colors.highlightedColor = new Color( 0.35f, 0.7f, 0.7f, 1.0f );
				colors.normalColor = Color.cyan;
			}
			else
			{
				colors.highlightedColor = Color.grey;
				colors.normalColor = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
			}
			// ColorBlock is a struct, so the edited copy has to be assigned back to take effect.
			bt.colors = colors;

			index++;
		}
	}
	

	void UpdateStageMenu()
	{
		var			Buttons = StageSettingMenu.GetComponentsInChildren<Button>();
		int			index;
		index = 0;
		foreach(var bt in Buttons)
		{
			var		colors = bt.colors;
			// Stage i is drawn as cleared when its score in SelectArea is above 0.
			if( GlobalObject.GetScore( SelectArea, index ) > 0 )
			{
				colors.highlightedColor = new Color( 0.35f, 0.7f, 0.7f, 1.0f );
				colors.normalColor = Color.cyan;
			}
			else
			{
				colors.normalColor = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
				colors.highlightedColor = Color.grey;
			}
			bt.colors = colors;

			index++;
		}
	}
	
	void UpdateCharacterMenu()
	{
		var		Buttons = CharacterSettingMenu.GetComponentsInChildren<Button>();
		int		index;
		index = 0;
		foreach(var bt in Buttons)
		{
			// Buttons past gHoshikuiKindMax are skipped and keep whatever colors they had.
			if( index < GlobalObject.gHoshikuiKindMax )
			{
				var		colors = bt.colors;
				// Value 2 paints cyan, 1 green, -1 red, 3 yellow, and anything else dark grey.
				if( GlobalObject.gGetHoshikui[ index ] == 2 )
				{
					colors.highlightedColor = new Color( 0.35f, 0.7f, 0.7f, 1.0f );
					colors.normalColor = Color.cyan;
				}
				else if( GlobalObject.gGetHoshikui[ index ] == 1 )
				{
					colors.highlightedColor = new Color( 0.35f, 0.7f, 0.35f, 1.0f );
					colors.normalColor = Color.green;
				}
				else if( GlobalObject.gGetHoshikui[ index ] == -1 )
				{
					colors.highlightedColor = new Color( 0.7f, 0.35f, 0.35f, 1.0f );
					colors.normalColor = Color.red;
				}
				else if( GlobalObject.gGetHoshikui[ index ] == 3 )
				{
					colors.highlightedColor = new Color( 0.35f, 0.7f, 0.7f, 1.0f );
					colors.normalColor = Color.yellow;
				}
				else
				{
					colors.normalColor = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
					colors.highlightedColor = Color.grey;
				}
				bt.colors = colors;
			}
			index++;
		}
	}
	
	void UpdateCostumeMenu()
	{
		var		Buttons = CostumeSettingMenu.GetComponentsInChildren<Button>();
		int		index;
		index = 0;
		foreach(var bt in Buttons)
		{
			if( index < GlobalObject.gCostumeKindMax )
			{
				var		colors = bt.colors;
				// Same scheme as the character panel but with no case for 3, so 3 falls to grey.
				if( GlobalObject.gGetCostume[ index ] == 2 )
				{
					colors.highlightedColor = new Color( 0.35f, 0.7f, 0.7f, 1.0f );
					colors.normalColor = Color.cyan;
				}
				else if( GlobalObject.gGetCostume[ index ] == 1 )
				{
					colors.highlightedColor = new Color( 0.35f, 0.7f, 0.35f, 1.0f );
					colors.normalColor = Color.green;
				}
				else if( GlobalObject.gGetCostume[ index ] == -1 )
				{
					colors.highlightedColor = new Color( 0.7f, 0.35f, 0.35f, 1.0f );
					colors.normalColor = Color.red;
				}
				else
				{
					colors.normalColor = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
					colors.highlightedColor = Color.grey;
				}
				bt.colors = colors;
			}
			index++;
		}
	}

	void UpdateCostumeSuitMenu()
	{
		var		Buttons = CostumeSuitSettingMenu.GetComponentsInChildren<Button>();
		int		index;
		index = 0;
		foreach(var bt in Buttons)
		{
			if( index < GlobalObject.gCostumeSuitKindMax )
			{
				var		colors = bt.colors;
				// Same colors as the costume panel, over gGetCostumeSuit up to
				// gCostumeSuitKindMax.
				if( GlobalObject.gGetCostumeSuit[ index ] == 2 )
				{
					colors.highlightedColor = new Color( 0.35f, 0.7f, 0.7f, 1.0f );
					colors.normalColor = Color.cyan;
				}
				else if( GlobalObject.gGetCostumeSuit[ index ] == 1 )
				{
					colors.highlightedColor = new Color( 0.35f, 0.7f, 0.35f, 1.0f );
					colors.normalColor = Color.green;
				}
				else if( GlobalObject.gGetCostumeSuit[ index ] == -1 )
				{
					colors.highlightedColor = new Color( 0.7f, 0.35f, 0.35f, 1.0f );
					colors.normalColor = Color.red;
				}
				else
				{
					colors.normalColor = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
					colors.highlightedColor = Color.grey;
				}
				bt.colors = colors;
			}
			index++;
		}
	}

	void UpdateTimeDayMenu()
	{
		StaminaLastRecoveryTime.text = GlobalObject.GetStaminaLastRecoveryTime().ToString();
		StaminaText.text = GlobalObject.gStamina.ToString() + "/" + GlobalObject.gStaminaMax.ToString();
		GameStartTime.text = GlobalObject.gApplicationStartTime.ToString();
		StarText.text = "★ " + GlobalObject.gGetHoshiNumberTotal.ToString();
		// Milliseconds shifted back 3 hours, then divided by one day, so the day number rolls over
		// at 03:00 of GetTime's clock. Example: 2 days + 3 h gives (172,800,000 + 10,800,000 −
		// 10,800,000) / 86,400,000 = 2, while 2 days + 2 h gives 169,200,000 / 86,400,000 = 1.
		uint	wkDay = (uint)(( GlobalObject.GetTime() - ( 3L*60L*60L*1000L ) )/ (24L*60L*60L*1000L) );	// 基準日取得
		// Flag 15 is shown beside the computed day number, and flag 16 on the next label.
		DailyBonusDay.text = "デイリー日 " + GlobalObject.GetFlag( 15 ).ToString() + "/" + wkDay.ToString();
		DailyBonusContinue.text = "デイリー連続 " + GlobalObject.GetFlag( 16 ).ToString();
	}

	void UpdateFlagsMenu()
	{
		var		Buttons = FlagsSettingMenu.GetComponentsInChildren<Button>();
		int		index;
		index = 0;
		foreach(var bt in Buttons)
		{
			var		colors = bt.colors;
			// Button i shows flag i, cyan when the flag is above 0.
			if( GlobalObject.GetFlag( index ) > 0 )
			{
				colors.highlightedColor = new Color( 0.35f, 0.7f, 0.7f, 1.0f );
				colors.normalColor = Color.cyan;
			}
			else
			{
				colors.normalColor = new Color( 0.35f, 0.35f, 0.35f, 1.0f );
				colors.highlightedColor = Color.grey;
			}
			bt.colors = colors;
			index++;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The running clock label is written only while the stamina panel is the one shown.
		if( DebugMode == EDebugState.eStamina )
		{
			StaminaNowTime.text = GlobalObject.GetTime().ToString();
		}

		long	tim = GlobalObject.GetTime();
		// DateTime ticks are 100 ns, so multiplying by 10000 reads GetTime as milliseconds counted
		// from 0001-01-01.
		System.DateTime	date = new System.DateTime( tim * 10000L );
		DateTimeText.text = date.ToString();
	}

	/// <summary>
	/// デバックメニュークローズボタン
	/// </summary>
	public void OnClickDebugMenuClose()
	{
		// Leaves the debug screen by loading the scene named "Title".
		UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
	}

	/// <summary>
	/// エリア解放ボタン（変更）
	/// </summary>
	/// <param name="area">対象のエリア</param>
	public void OnClickSetAreaSetting(int area)
	{
		//エリア開放・閉鎖
		SelectArea = area;
		// Toggle: an open area is closed by writing 0.
		if( GlobalObject.gArea[ area ] > 0 )
		{
			GlobalObject.gArea[ area ] = 0;
		}
		else
		{
			// Opening sets gArea to the count of scored stages in this area, with a floor of 1.
			// Example: 3 scored stages give 3, and none gives 1.
			int wkPlayStage = 0;
			for( int i = 0; i < GlobalObject.gStageNum; i++ )
			{
				if( GlobalObject.GetScore( SelectArea, i ) > 0 )
				{
					wkPlayStage++;
				}
			}
			// ステージクリアしてない場合
			// 一番最初のステージを設定する
			if( wkPlayStage == 0 )
			{
				wkPlayStage = 1;
			}
			GlobalObject.gArea[ area ] = wkPlayStage;
		}
		// The stage panel is repainted too, because SelectArea now points at this area.
		UpdateAreaMenu();
		UpdateStageMenu();
	}

	/// <summary>
	/// ステージ解放ボタン（変更）
	/// </summary>
	/// <param name="stage">対象のステージ</param>
	public void OnClickSetStageSetting(int stage)
	{
		// ステージ開放・閉鎖
		SelectStage = stage;
		// Toggles the stage's score in the currently selected area between 0 and its passing mark.
		if( GlobalObject.GetScore( SelectArea, stage ) > 0 )	// クリアしていたら
		{
			GlobalObject.SetScore( SelectArea, stage, 0 );		// ステージ未クリア状態にする
		}
		else
		{
			// StagePassingMark is flat, indexed area * gStageNum + stage. If gStageNum were 10,
			// area 2 stage 3 would read entry 23.
			GlobalObject.SetScore( SelectArea, stage, GlobalObject.instance.StagePassingMark[ SelectArea * GlobalObject.gStageNum + stage ] );
		}

		// 現在のステージ状態
		int wkPlayStage = 0;
		for( int i = 0; i < GlobalObject.gStageNum; i++ )
		{
			if( GlobalObject.GetScore( SelectArea, i ) > 0 )
			{
				wkPlayStage++;
			}
		}

		// ステージクリアしてない場合
		// 一番最初のステージを設定する
		if( wkPlayStage == 0 )
		{
			wkPlayStage = 1;
		}

		GlobalObject.gArea[ SelectArea ] = wkPlayStage;

		UpdateAreaMenu();
		UpdateStageMenu();
	}

	/// <summary>
	/// キャラ解放ボタン（変更）
	/// </summary>
	/// <param name="chara">対象のキャラ</param>
	public void OnClickSetCharacterSetting(int chara)
	{
		// Entries at -1 cannot be changed here.
		if( GlobalObject.gGetHoshikui[ chara ] == -1 )
		{
			return;
		}
		
		// キャラ開放・閉鎖
		SelectCharacter = chara;
		// Cycle is 2 → 3 → 0 → 1 → 2, and any other value jumps to 2.
		if( GlobalObject.gGetHoshikui[ chara ] == 2 )	// 使用中なら
		{
			GlobalObject.gGetHoshikui[ chara ] = 3;		// 所持していない状態に
		}
		else if( GlobalObject.gGetHoshikui[ chara ] == 3 )	// 所持していない状態なら
		{
			GlobalObject.gGetHoshikui[ chara ] = 0;			// ロック状態に
		}
		else if( GlobalObject.gGetHoshikui[ chara ] == 0 )	// ロック状態なら
		{
			GlobalObject.gGetHoshikui[ chara ] = 1;			// 通常状態に
		}
		else
		{
			GlobalObject.gGetHoshikui[ chara ] = 2;		//それ以外なら
		}

		UpdateCharacterMenu();
	}
	
	/// <summary>
	/// Steps the whole roster. If every entry is 2 or -1, all become 0. Else, if every entry is 1
	/// or -1, all become 2. Otherwise all become 1. Mixed states thus go 1 → 2 → 0 → 1, and -1
	/// entries are overwritten as well.
	/// </summary>
	public void OnCllickChangeAllCharacterSetting()
	{
		int		count;
		count = 0;
		for( int i = 0; i < GlobalObject.gHoshikuiKindMax; i++ )
		{
			if( GlobalObject.gGetHoshikui[ i ] == 2 || GlobalObject.gGetHoshikui[ i ] == -1 )
			{
				count++;
			}
		}
		
		if( count == GlobalObject.gHoshikuiKindMax )
		{
			// Only entries below gHoshikuiKindMax are counted and written.
			for( int i = 0; i < GlobalObject.gHoshikuiKindMax; i++ )
			{
				GlobalObject.gGetHoshikui[ i ] = 0;
			}
		}
		else
		{
			count = 0;
			for( int i = 0; i < GlobalObject.gHoshikuiKindMax; i++ )
			{
				if( GlobalObject.gGetHoshikui[ i ] == 1 || GlobalObject.gGetHoshikui[ i ] == -1 )
				{
					count++;
				}
			}
			
			if( count == GlobalObject.gHoshikuiKindMax )
			{
				for( int i = 0; i < GlobalObject.gHoshikuiKindMax; i++ )
				{
					GlobalObject.gGetHoshikui[ i ] = 2;
				}
			}
			else
			{
				for( int i = 0; i < GlobalObject.gHoshikuiKindMax; i++ )
				{
					GlobalObject.gGetHoshikui[ i ] = 1;
				}
			}
		}
		
		GlobalObject.SetNotImplemented();
		UpdateCharacterMenu();
	}
	
	/// <summary>
	/// 衣装解放ボタン
	/// </summary>
	/// <param name="costume">対象の衣装</param>
	public void OnClickSetCostumeSetting(int costume)
	{
		// Entries at -1 stay fixed, matching the character handler.
		if( GlobalObject.gGetCostume[ costume ] == -1 )
		{
			return;
		}

		// 衣装開放・閉鎖
		SelectCostume = costume;
		// Cycle is 2 → 0 → 1 → 2, and any other value, including 3, jumps to 2.
		if( GlobalObject.gGetCostume[ costume ] == 2 )	// 使用中なら
		{
			GlobalObject.gGetCostume[ costume ] = 0;		// ロック状態に
		}
		else if( GlobalObject.gGetCostume[ costume ] == 0 )	// ロック状態なら
		{
			GlobalObject.gGetCostume[ costume ] = 1;			// 通常状態に
		}
		else
		{
			GlobalObject.gGetCostume[ costume ] = 2;		//それ以外なら
		}

		UpdateCostumeMenu();
	}
	
	/// <summary>
	/// Same three-way roster step as the character version, applied to gGetCostume up to
	/// gCostumeKindMax.
	/// </summary>
	public void OnCllickChangeAllCostumeSetting()
	{
		int		count;
		count = 0;
		for( int i = 0; i < GlobalObject.gCostumeKindMax; i++ )
		{
			if( GlobalObject.gGetCostume[ i ] == 2 || GlobalObject.gGetCostume[ i ] == -1 )
			{
				count++;
			}
		}
		
		if( count == GlobalObject.gCostumeKindMax )
		{
			for( int i = 0; i < GlobalObject.gCostumeKindMax; i++ )
			{
				GlobalObject.gGetCostume[ i ] = 0;
			}
		}
		else
		{
			count = 0;
			for( int i = 0; i < GlobalObject.gCostumeKindMax; i++ )
			{
				if( GlobalObject.gGetCostume[ i ] == 1 || GlobalObject.gGetCostume[ i ] == -1 )
				{
					count++;
				}
			}
			
			if( count == GlobalObject.gCostumeKindMax )
			{
				for( int i = 0; i < GlobalObject.gCostumeKindMax; i++ )
				{
					GlobalObject.gGetCostume[ i ] = 2;
				}
			}
			else
			{
				for( int i = 0; i < GlobalObject.gCostumeKindMax; i++ )
				{
					GlobalObject.gGetCostume[ i ] = 1;
				}
			}
		}
		GlobalObject.SetNotImplemented();
		UpdateCostumeMenu();
	}

	/// <summary>
	/// 衣装一式解放ボタン
	/// </summary>
	/// <param name="costumeSuit">対象の衣装一式</param>
	public void OnClickSetCostumeSuitSetting(int costumeSuit)
	{
		// The suit panel may hold more buttons than gGetCostumeSuit has entries, so extra indices
		// are ignored.
		if( costumeSuit >= GlobalObject.gGetCostumeSuit.Length )	return;

		if( GlobalObject.gGetCostumeSuit[ costumeSuit ] == -1 )
		{
			return;
		}

		// 衣装一式開放・閉鎖
		if( GlobalObject.gGetCostumeSuit[ costumeSuit ] == 2 )	// 使用中なら
		{
			GlobalObject.gGetCostumeSuit[ costumeSuit ] = 0;		// ロック状態に
		}
		else if( GlobalObject.gGetCostumeSuit[ costumeSuit ] == 0 )	// ロック状態なら
		{
			GlobalObject.gGetCostumeSuit[ costumeSuit ] = 1;			// 通常状態に
		}
		else
		{
			GlobalObject.gGetCostumeSuit[ costumeSuit ] = 2;		//それ以外なら
			// Only the step into 2 calls GetCostumeSuit, with eCostumeGetHave, and repaints the
			// costume panel afterwards.
			GlobalObject.GetCostumeSuit( costumeSuit, GlobalObject.ECostumeGetStasus.eCostumeGetHave );	// 含まれている衣装を解放する

			UpdateCostumeMenu();
		}

		UpdateCostumeSuitMenu();
	}

	/// <summary>
	/// スタミナ10プラスボタン
	/// </summary>
	public void OnClickAddStamina()
	{
		// Each stamina button resets the recovery timer after changing stamina, then refreshes the
		// labels.
		GlobalObject.GainStamina( 10 );
		GlobalObject.ResetStaminaRecoveryTime();
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// スタミナMAXボタン
	/// </summary>
	public void OnClickStaminaMax()
	{
		GlobalObject.SetStamina( GlobalObject.gStaminaMax );
		GlobalObject.ResetStaminaRecoveryTime();
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// スタミナMAXの値を設定するボタン
	/// </summary>
	public void OnClickSetStaminaMax()
	{
		// Raises the maximum to 999; current stamina is left to SetStaminaMax.
		GlobalObject.SetStaminaMax(999);
		GlobalObject.ResetStaminaRecoveryTime();
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// スタミナEMPTYボタン
	/// </summary>
	public void OnClickStaminaEmpty()
	{
		GlobalObject.SetStamina( 0 );
		GlobalObject.ResetStaminaRecoveryTime();
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// スタミナ1ボタン
	/// </summary>
	public void OnClickStaminaOne()
	{
		GlobalObject.SetStamina( 1 );
		GlobalObject.ResetStaminaRecoveryTime();
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// ほしポイント +10000	
	/// </summary>
	public void OnClickAddStar()
	{
		// Adds to the star total shown on StarText.
		GlobalObject.gGetHoshiNumberTotal += 10000;
		UpdateTimeDayMenu();
	}
	/// <summary>
	/// ほしポイント を 0	
	/// </summary>
	public void OnClickResetStar()
	{
		GlobalObject.gGetHoshiNumberTotal = 0;
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// 日付を1日進めるボタン
	/// </summary>
	public void OnClickIncreaseDay()
	{
		// 1000 * 3600 * 24 = 86,400,000 ms, one day, which fits in an int; GetTime and the day
		// labels then read the shifted clock.
		GlobalObject.SetAdditionalTime( 1000 * 3600 * 24 );
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// 日付を１日戻すボタン
	/// </summary>
	public void OnClickDecreaseDay()
	{
		// The same day offset, negated to move the clock back.
		GlobalObject.SetAdditionalTime( -1000 * 3600 * 24 );
		UpdateTimeDayMenu();
	}

	/// <summary>
	/// データ初期化ボタン
	/// </summary>
	public void OnClickDataInitialize()
	{
		InitializeGameData();
	}
	

	/// <summary>
	/// Flag n goes from 0 to 1, and any nonzero value goes to 0. The flag panel colors button i by
	/// flag i.
	/// </summary>
	public void OnClickChangeFlag( int n )
	{
		Debug.Log( "chg flg " + n );
		if( GlobalObject.GetFlag( n ) == 0 )
		{
			GlobalObject.SetFlag( n, 1 );
		}
		else
		{
			GlobalObject.SetFlag( n, 0 );
		}

		UpdateFlagsMenu();
	}


	/// <summary>
	/// 各デバックモード
	/// </summary>
	public void OnClickDebugAreaStage()
	{
		DebugMode = EDebugState.eAreaStage;
		ChangeMenuVisuble( DebugMode );
	}
	public void OnClickDebugCharacter()
	{
		DebugMode = EDebugState.eCharacter;
		ChangeMenuVisuble( DebugMode );
	}
	public void OnClickDebugCostume()
	{
		DebugMode = EDebugState.eCostume;
		ChangeMenuVisuble( DebugMode );
	}
	public void OnClickDebugStamina()
	{
		DebugMode = EDebugState.eStamina;
		ChangeMenuVisuble( DebugMode );
	}
	public void OnClickDebugFlags()
	{
		DebugMode = EDebugState.eFlags;
		ChangeMenuVisuble( DebugMode );
	}

	/// <summary>
	/// Each panel group is active only for its own mode, so exactly one group is visible. eStamina
	/// shows TimeDaysSettingMenu, and the two "all" buttons follow the character and costume modes.
	/// </summary>
	public void	ChangeMenuVisuble( EDebugState mode )
	{
		if( mode == EDebugState.eAreaStage )
		{
			AreaSettingMenu.SetActive( true );
			StageSettingMenu.SetActive( true );
		}
		else
		{
			AreaSettingMenu.SetActive( false );
			StageSettingMenu.SetActive( false );
		}

		if( mode == EDebugState.eCharacter )
		{
			CharacterSettingMenu.SetActive( true );
			AllCharacterButton.gameObject.SetActive( true );
		}
		else
		{
			CharacterSettingMenu.SetActive( false );
			AllCharacterButton.gameObject.SetActive( false );
		}

		if( mode == EDebugState.eCostume )
		{
			CostumeSettingMenu.SetActive( true );
			CostumeSuitSettingMenu.SetActive( true );
			AllCostumeButton.gameObject.SetActive( true );
		}
		else
		{
			CostumeSettingMenu.SetActive( false );
			CostumeSuitSettingMenu.SetActive( false );
			AllCostumeButton.gameObject.SetActive( false );
		}
		
		if( mode == EDebugState.eStamina )
		{
			TimeDaysSettingMenu.SetActive( true );
		}
		else
		{
			TimeDaysSettingMenu.SetActive( false );
		}
		
		if( mode == EDebugState.eFlags )
		{
			FlagsSettingMenu.SetActive( true );
		}
		else
		{
			FlagsSettingMenu.SetActive( false );
		}
	}
}
