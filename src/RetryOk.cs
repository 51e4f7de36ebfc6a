/*
 * Restarts the stage when clicked if stamina remains, loading gStageName or "Game" when it is
 * null. With no stamina it opens a stamina-out window whose first button plays a rewarded ad. A
 * failed ad shows an error message, and closing that reopens the stamina-out window. Stamina is
 * spent only when no item bonus is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement ;

public class RetryOk : MonoBehaviour {

    public RectTransform CommonWindow;
    private RectTransform CommonWindowInst;
    private Button CommonWindowButton;

    public RectTransform StaminaOutWindow;
    private RectTransform StaminaOutWindowInst;
    private Button[] StaminaOutWindowButton;

    public RectTransform CanvasRoot;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    public void OnClick()
    {
        // Any stamina-out window still open is removed first, so repeated clicks don't stack
        // copies.
        if( StaminaOutWindowInst != null )
        {
            Destroy( StaminaOutWindowInst.gameObject );
        }

        // Stamina must be above 0 even when an item bonus would skip the charge.
        if(GlobalObject.GainStamina(0) > 0)
        {
            SoundManager.instance.PlaySE(0);
            SoundManager.instance.StopBGM();

            // With no item bonus, one stamina is spent and saved. With a bonus, it is carried into
            // gHoshiGetBonusByItem and no stamina is taken.
            if( GlobalObject.GetHoshiBonusByItem() == 0 )
            {
                GlobalObject.gHoshiGetBonusByItem = 0;
                GlobalObject.GainStamina(-1);
                GlobalObject.instance.SaveGameData();
            }
            else
            {
                GlobalObject.gHoshiGetBonusByItem = GlobalObject.GetHoshiBonusByItem();
            }

            // The regular bonus is reset before the stage reloads.
            GlobalObject.SetHoshiBonus(0);
            if (GlobalObject.gStageName == null )
            {
                SceneManager.LoadScene("Game");
            }
            else
            {
                SceneManager.LoadScene(GlobalObject.gStageName);

            }
           
        }
        else
        {
            SetStaminaOutWindow();
        }
    }

    public void SetStaminaOutWindow()
    {
        StaminaOutWindowInst = Instantiate( StaminaOutWindow );
        StaminaOutWindowInst.SetParent( CanvasRoot, false );

        // The button array is kept so OnClickStaminaOut can strip the same buttons' listeners.
        StaminaOutWindowButton = StaminaOutWindowInst.GetComponentsInChildren<Button>();
        int i = 0;
        foreach( Button d in StaminaOutWindowButton )
        {
            // A copy of i per iteration gives each button its own index; the first button found is
            // index 0.
            int tmp = i;
            d.onClick.AddListener(()=>OnClickStaminaOut(tmp));
            i++;
        }
    }
    public void OnClickStaminaOut(int n)
    {
        SoundManager.instance.PlaySE(0);
        foreach( Button bt in StaminaOutWindowButton )
        {
            bt.onClick.RemoveAllListeners();
        }
        Destroy( StaminaOutWindowInst.gameObject );
        // Only index 0 acts; any other button just closes the window.
        if( n == 0 )
        {
            // 広告動画を再生してスタミナを回復させる
            GlobalObject.instance.SetRewardAfter(
                // 報酬成功通知 
                () =>
                {
                    GlobalObject.GainStamina( GlobalObject.instance.RewardedAdStamina );
                    GlobalObject.instance.SaveGameData();
                }, 
                // 報酬失敗通知
                () => RewardErrorWarning()
            );
            GlobalObject.instance.ShowRewardedAd();
        }
    }

    // スタミナを増やすウィンドウにて報酬ビデオが失敗したときの表示
    public void RewardErrorWarning()
    {
        StartCoroutine( _RewardErrorWarning() );
    }
    IEnumerator _RewardErrorWarning()
    {
        yield return new WaitForSeconds( 0.25f );
        while( GlobalObject.instance.bIsWindow )
        {
            yield return null;
        }

        // Unlike the menu version, this one sets no IsCommonWindow flag; the close handler reopens
        // the stamina-out window.
        CommonWindowInst = Instantiate( CommonWindow );
        CommonWindowInst.SetParent( CanvasRoot, false );

        Text[] txt = CommonWindowInst.GetComponentsInChildren<Text>();
        foreach( Text tx in txt )
        {
            if( tx.name == "CommonMesText" )
            {
                tx.text = SystemText.instance.GetText( SystemText.ID.TEXT_010 );
            }
        }

        CommonWindowButton = CommonWindowInst.GetComponentInChildren<Button>();
        CommonWindowButton.onClick.AddListener(()=>OnClickCloseCommonWindowRewardError());
    }

    public void OnClickCloseCommonWindowRewardError()
    {
        SoundManager.instance.PlaySE(0);
        CommonWindowButton.onClick.RemoveAllListeners();
        Destroy( CommonWindowInst.gameObject );

        SetStaminaOutWindow();
    } 
}
