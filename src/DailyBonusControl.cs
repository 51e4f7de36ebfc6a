/*
 * Shows a daily bonus window once per new day index after a delay, grants its rewards and saves
 * the day and streak. Start creates the hidden window under the canvas. Update waits, then
 * compares day indices, picks rewards from a streak, fills the window's texts while granting each
 * reward, and persists the flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Stores;

public class DailyBonusControl : MonoBehaviour {
	public RectTransform CanvasRoot = null;
	public RectTransform DailyBonus = null;
	private RectTransform DailyBonusInst = null;

	private float timeElapsed = 0; //経過時間
	/// <summary>
	/// timeElapsed is never reset, so this delay applies only once.
	/// </summary>
	public float waitTime = 4;

	void Start(){
		DailyBonusInst = GameObject.Instantiate( DailyBonus );

		DailyBonusInst.SetParent( CanvasRoot, false );
		DailyBonusInst.gameObject.SetActive( false );
	}

	void Update(){
		//時間取得
		timeElapsed += Time.deltaTime;

		if( timeElapsed < waitTime ){
			return;
		}

		// ウィンドウ表示中なら処理を行わない
		if( GlobalObject.instance.bIsWindow ) {
			return;
		}

		// GetTime is treated as milliseconds. Subtracting BONUS_OFFSET moves each day boundary 3
		// hours later.
		uint bonusDay = (uint)( ( GlobalObject.GetTime() - BONUS_OFFSET ) / ( 1000 * 60 * 60 * 24 ) );
		uint getDay = (uint)GlobalObject.GetFlag( (int)GlobalObject.eFLAG.eFLAG_DAILY_BONUS_DAY );

        // Once the new day is saved below, later frames find equal days and skip.
        if ( bonusDay > getDay ) {
			string strText = string.Empty;
			DailyBonusInst.gameObject.SetActive( true );

			int iBonusTotal = GlobalObject.GetFlag( (int)GlobalObject.eFLAG.eFLAG_DAILY_BONUS_TOTAL );
			int iBonusHoshiTotal = 0;
			int iBonusKonpeitoTotal = 0;
			int iBonusAdditionalTotal = 0;

			// A gap of exactly one day continues the streak, and rewards come from index
			// min(total, 9). For example, a total of 3 shows day 4, uses index 3 and saves 4.
			if( bonusDay - getDay == 1 ) {
				strText = string.Format( SystemText.instance.GetText( SystemText.ID.TEXT_000 ), ( iBonusTotal + 1 ) );
				if( iBonusTotal > 9 ) {
					iBonusHoshiTotal = GlobalObject.instance.DailyBonusHoshiTotal[9];
					iBonusKonpeitoTotal = GlobalObject.instance.DailyBonusKonpeitoTotal[9];
					iBonusAdditionalTotal = GlobalObject.instance.DailyBonusAdditionalTotal[9];
				} else {
					iBonusHoshiTotal = GlobalObject.instance.DailyBonusHoshiTotal[iBonusTotal % 10];
					iBonusKonpeitoTotal = GlobalObject.instance.DailyBonusKonpeitoTotal[iBonusTotal % 10];
					iBonusAdditionalTotal = GlobalObject.instance.DailyBonusAdditionalTotal[iBonusTotal % 10];
				}
				iBonusTotal++;
			} else {
				// Any larger gap restarts the streak at day 1 with index 0.
				strText = string.Format( SystemText.instance.GetText(SystemText.ID.TEXT_000) , 1 );
				iBonusTotal = 1;
				iBonusHoshiTotal = GlobalObject.instance.DailyBonusHoshiTotal[0];
				iBonusKonpeitoTotal = GlobalObject.instance.DailyBonusKonpeitoTotal[0];
				iBonusAdditionalTotal = GlobalObject.instance.DailyBonusAdditionalTotal[0];
			}
	
			Text[] texts = DailyBonusInst.GetComponentsInChildren<Text>();

			// Rewards are granted inside this loop, so each is given only if a Text child with the
			// matching name exists and its amount is above zero.
			foreach( Text text in texts ) {
				if( text.name == "DailyBonus_Text_Day" ) {
					text.text = strText;
				}
				if( text.name == "DailyBonus_Text_Hoshi" && iBonusHoshiTotal > 0 ) {
					text.text = string.Format( SystemText.instance.GetText( SystemText.ID.TEXT_001 ), ( iBonusHoshiTotal ) );
					GlobalObject.gGetHoshiNumberTotal += iBonusHoshiTotal;
				}
				if( text.name == "DailyBonus_Text_Stamina" && iBonusKonpeitoTotal > 0 ) {
					text.text = string.Format( SystemText.instance.GetText( SystemText.ID.TEXT_002 ), ( iBonusKonpeitoTotal ) );
					GlobalObject.AddItem( iBonusKonpeitoTotal - 1 );
				}
				if( text.name == "DailyBonus_Text_PowerUp" ) {
					if( iBonusAdditionalTotal > 0 ) {
						text.text = string.Format( SystemText.instance.GetText( SystemText.ID.TEXT_003 ), ( iBonusAdditionalTotal ) );
						GlobalObject.SetHoshiBonus( iBonusAdditionalTotal );
					} else {
						text.text = string.Empty;
					}
				}
			}

			Debug.Log( strText + bonusDay.ToString() );
			GlobalObject.SetFlag( (int)GlobalObject.eFLAG.eFLAG_DAILY_BONUS_DAY, (int)bonusDay );
			GlobalObject.SetFlag( (int)GlobalObject.eFLAG.eFLAG_DAILY_BONUS_TOTAL, iBonusTotal );
			GlobalObject.instance.SaveGameData();
		}
	}

	const long	BONUS_OFFSET = 10800000; // 3 hour offset;
}
