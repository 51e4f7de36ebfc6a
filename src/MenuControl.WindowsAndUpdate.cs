/*
 * Runs the menu's per-frame upkeep and its pop-up windows. Update refreshes the counters, the
 * stamina countdown and the scroll, and handles Escape. It then checks save flags in a fixed order
 * to open tutorial and notice windows, moving each flag on so a window opens once. Windows share
 * the flags GlobalObject.instance.bIsWindow, IsCommonWindow and IsQuitWindow: coroutines poll them
 * before spawning a window under CanvasRoot. Listeners go on when a window opens and come off
 * before it is destroyed. Quitting takes two steps: a quit-window button sets quitFlag, and the
 * next Update saves and quits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// ジョーシカクスピンオフ
/// メニュー制御
/// </summary>
public partial class MenuControl : MonoBehaviour {

    /// <summary>
    /// Menu screen states; MenuMode holds the current one, and RetryNo stores eMenuModeStageSelect
    /// in GlobalObject.gGameScene before loading the Menu scene.
    /// </summary>
    public enum EMenuMode
    {
        eMenuModeAreaSelect,
        eMenuModeStageSelect,
        eMenuModeResult,
        eMenuModeCharacterMenu,
        eMenuModeCharacterSelect,
        eMenuModeCostumeSelect,
        eMenuModeCharacterIntoroduce,
        eMenuModeItemMenu,
        eMenuModeItemUsing,
        eMenuModeShopMenu,
        eMenuModeShopCharacter,
        eMenuModeShopItem,
        eMenuModeShopCostume,
        eMenuModeShopJewel,
        eMenuModeOptionMenu,
        eMenuModePlayerProfile,
        eMenuModePlayerProfileCloseUp,
        eMenuModeNewsInformation,
        eMenuModePlayingManual,
        eMenuModeSoundSettingMenu,
        eMenuModeCreditsViewer,
        eMenuModeTradeLawViewer,
        eMenuModeRestorePerchasing,
        eMenuModeNoticeSettingMenu,
        eMenuModeClearPresentMenu,
        eMenuModeUpdateInformationMenu,
    };

public void OnClickReturnStaminaCHeck( int n )
{
    // Listeners are stripped first because Destroy only takes effect at the end of the frame, so a
    // second click on the same frame cannot start another action.
    Button[] b = StaminaOutWindowInst.GetComponentsInChildren<Button>();
    foreach( Button bt in b )
    {
        bt.onClick.RemoveAllListeners();
    }
    Destroy( StaminaOutWindowInst.gameObject );
    SoundManager.instance.PlaySE(0);
    // n picks the action: 0 plays a rewarded ad, 1 opens the item menu, 2 the item shop; any other
    // value only closes the window.
    if( n == 0 )
    {
        // Callbacks are registered before ShowRewardedAd. Success adds RewardedAdStamina and
        // saves; failure shows an error window whose close button reopens the stamina-out window.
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
    else if( n == 1 )
    {
        GoItemMenu();
    }
    else if( n == 2 )
    {
        GoItemShop();
    }
}

    public void OnClickCloseCommonWindow()
    {
        SoundManager.instance.PlaySE(0);
        CommonWindowButton.onClick.RemoveAllListeners();
        // Clearing IsCommonWindow releases the character, costume and after-area tutorial
        // coroutines that poll it.
        IsCommonWindow = false;
        Destroy( CommonWindowInst.gameObject );
    } 

    public void OnClickReturnNoImpremant()
    {
        SoundManager.instance.PlaySE(0);
        NoImplementedWindowButton.onClick.RemoveAllListeners();
        Destroy( NoImplementedWindowInst.gameObject );
    }

    void Update()
    {
        updateStaminaRecovery();

        // ESCボタンの動作
        if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer )
        {
            // GetKey stays true on every frame the key is held, so this call repeats; the
            // IsQuitWindow guard in SetQuitWindow keeps it to one window.
            if( Input.GetKey( KeyCode.Escape ) )
            {
                SetQuitWindow();
            }
        }

        // 確認ウィンドウでOKを押した後にゲームを終了させる
        if( quitFlag )
        {
            // Save comes before Quit, and the return skips the rest of Update for this frame.
            GlobalObject.instance.SaveGameData();
            Application.Quit();
            return;
        }

        HoshiTakeNumberText.text = GlobalObject.gGetHoshiNumberTotal.ToString();

        // GainStamina and GainJewel are called with 0 so they only return the current amounts for
        // display.
        StaminaNowText.text = GlobalObject.GainStamina(0).ToString();
        StaminaMaxText.text = "/" + GlobalObject.GainStaminaMax().ToString();

        JewelText.text = GlobalObject.GainJewel(0).ToString();

        // The scroll glides and slows down: each frame adds ScrollButtonX to x and scales it by
        // 0.975, stopping once it is under 1 in size. A start of 10 takes about 91 frames to fall
        // below 1.
        if( Mathf.Abs( ScrollButtonX ) >= 1.0f )
        {
            RectTransform trans = MenuContent.gameObject.GetComponent<RectTransform>();
            var pos = trans.position;
            pos.x += ScrollButtonX;
            trans.position = pos;
            
            ScrollButtonX *= 0.975f;
        }

        // 最初のゲームバージョンウィンドウ
        if( GlobalObject.GetFlag( 25 ) != GlobalObject.instance.gGameAppVersion && !GlobalObject.instance.bIsWindow )
        {
            // Flag 25 stores the app version whose notice was last shown, so this opens once per
            // new version; setting bIsWindow holds back the tutorial windows below that check it.
            GlobalObject.instance.bIsWindow = true;
            TutorialVersionInformationInst = Instantiate( TutorialVersionInformation );
            TutorialVersionInformationInst.SetParent( CanvasRoot, false );
            TutorialVersionInformationInst.gameObject.SetActive( true );

            GlobalObject.SetFlag( 25, GlobalObject.instance.gGameAppVersion );
        }
        // レビュー画面
        if( GlobalObject.GetFlag( FlagMemory.eClear1st4AriaAnd12 ) == 1 )
        {
            // This window neither checks nor sets bIsWindow, so it can open over others; moving
            // the flag from 1 to 2 keeps it to once.
            TutorialReviewGameInst = Instantiate( TutorialReviewGame );
            TutorialReviewGameInst.SetParent( CanvasRoot, false );
            TutorialReviewGameInst.gameObject.SetActive( true );

            GlobalObject.SetFlag( FlagMemory.eClear1st4AriaAnd12, 2 );
        }
        // 最初のエリア選択ウィンドウ
        if( GlobalObject.GetFlag( 5 ) == 0 && !GlobalObject.instance.bIsWindow )
        {
            // One-time window: it needs flag 5 at 0 and no open window, then sets the flag to 1.
            TutorialAreaSelectionInst = Instantiate( TutorialAreaSelection );
            TutorialAreaSelectionInst.SetParent( CanvasRoot, false );
            TutorialAreaSelectionInst.gameObject.SetActive( true );

            GlobalObject.SetFlag( 5, 1 );
        }
        // ステージ2プレイ前チュートリアル
        if( GlobalObject.GetFlag( 6 ) == 2 && GlobalObject.GetFlag( 7 ) == 0 && !GlobalObject.instance.bIsWindow )
        {
            // Opens once, when flag 6 is 2 and flag 7 is still 0, and then sets flag 7 to 1.
            TutorialStageSelection2Inst = Instantiate( TutorialStageSelection2 );
            TutorialStageSelection2Inst.SetParent( CanvasRoot, false );
            TutorialStageSelection2Inst.gameObject.SetActive( true );

            GlobalObject.SetFlag( 7, 1 );
        }

        // ゲーム進行を検知して起こすチュートリアルウィンドウ


        if( MenuMode == EMenuMode.eMenuModeStageSelect )
        {
            // エリアクリア
            if( GlobalObject.GetFlag( FlagMemory.eStoryDemo13 ) != 0 )
            {
                // Leaving stage-select mode stops this check from firing again on each frame of
                // the 2.5-second wait.
                MenuMode = EMenuMode.eMenuModeAreaSelect;
                StartCoroutine( WaitNextAreaRelease() );
            }
            // 最初のステージクリアー
            if( GlobalObject.GetFlag( (int)GlobalObject.EFlag.eFlag_FirstStageClear ) == 1 )
            {
                // The flag goes from 1 to 2 so the coroutine starts once; the return skips the
                // remaining checks until the next frame.
                StartCoroutine( TutorialFirstStageClear() );

                GlobalObject.SetFlag( (int)GlobalObject.EFlag.eFlag_FirstStageClear, 2 );
                return;
            }
        }
        // 最初のキャラ獲得
        if( GlobalObject.GetFlag( FlagMemory.eGetHoshikui ) == 1 && GlobalObject.GetFlag( FlagMemory.eStoryDemo13 ) == 0 && !GlobalObject.instance.bIsWindow )
        {
            // The flag moves to 2 before the coroutine starts, so later frames don't start a
            // second copy during its wait. This check and the next two also need eStoryDemo13 at
            // 0, so they hold off while an area clear is pending.
            GlobalObject.SetFlag( FlagMemory.eGetHoshikui, 2 );
            StartCoroutine( TutorialFirstCharacterGet() );
        }
        // 最初のコスチューム獲得
        if( GlobalObject.GetFlag( FlagMemory.eGetCostume ) == 1 && GlobalObject.GetFlag( FlagMemory.eStoryDemo13 ) == 0 && !GlobalObject.instance.bIsWindow )
        {
            GlobalObject.SetFlag( FlagMemory.eGetCostume, 2 );
            StartCoroutine( TutorialFirstCostume() );
        }
        // 最初のエリアクリアー以降のウィンドウ
        if( GlobalObject.GetFlag( FlagMemory.eFirstBoosClear ) == 1 && GlobalObject.GetFlag( FlagMemory.eStoryDemo13 ) == 0 && !GlobalObject.instance.bIsWindow )
        {
            GlobalObject.SetFlag( FlagMemory.eFirstBoosClear, 2 );
            StartCoroutine( TutorialFirstAfterAreaClearWindow() );
        }

        // While flag 17 is nonzero the shop item display is refreshed on every frame.
        if( GlobalObject.GetFlag( 17 ) != 0 )
        {
            UpdateShopItemDisplay();
        }
    }

    private void updateStaminaRecovery()
    {
        // At or above the maximum nothing recovers, so the countdown shows dashes.
        if( GlobalObject.GainStamina(0) >= GlobalObject.GainStaminaMax() )
        {
            staminaRecoveryTime.text = "--:--";
            return;
        }

        // Elapsed time since the last recovery is divided by 1000 and wrapped into a 600-second
        // cycle. For 125000 elapsed: 125 % 600 = 125, s = 475, shown as "7:55". The % 10 on
        // minutes turns an exact cycle boundary (s = 600) into "0:00", and seconds are padded to
        // two digits.
        var s = (600 - ((GlobalObject.GetTime() - GlobalObject.GetStaminaLastRecoveryTime()) / 1000) % 600);
        long min = (s / 60) % 10;
        long sec = (s % 60);
        staminaRecoveryTime.text = string.Format( "{0}:{1,2:D2}", min, sec );
    }

    // 次のエリアが解放されるまでメニューをロック
    IEnumerator WaitNextAreaRelease()
    {
        // The menu stays in area-select mode through this delay; only then does GoAreaSelect run.
        yield return new WaitForSeconds( 2.5f );

        GoAreaSelect();
    }

    // １つ前の難易度クリアー後最初のステージ選択での警告ウィンドウ
    IEnumerator TutorialUseCookieWarning()
    {
        // Waits 0.25 s and then for bIsWindow to clear. This message sets IsCommonWindow but not
        // bIsWindow, and it closes through OnClickCloseCommonWindow.
        yield return new WaitForSeconds( 0.25f );
        while( GlobalObject.instance.bIsWindow )
        {
            yield return null;
        }

        CommonWindowInst = Instantiate( CommonWindow );
        CommonWindowInst.SetParent( CanvasRoot, false );

        // The message goes only into the child Text named CommonMesText; other Text children keep
        // their prefab text.
        Text[] txt = CommonWindowInst.GetComponentsInChildren<Text>();
        foreach( Text tx in txt )
        {
            if( tx.name == "CommonMesText" )
            {
                tx.text = SystemText.instance.GetText( SystemText.ID.TEXT_057 );
            }
        }

        // GetComponentInChildren returns the first Button found, so the close button must be the
        // first Button in the prefab.
        CommonWindowButton = CommonWindowInst.GetComponentInChildren<Button>();
        CommonWindowButton.onClick.AddListener(()=>OnClickCloseCommonWindow());

        IsCommonWindow = true;
    }

    // 最初クリアー時のウィンドウ
    IEnumerator TutorialFirstStageClear()
    {
        // Waits 2.5 s and then for bIsWindow to clear before showing the first-clear message.
        yield return new WaitForSeconds( 2.5f );
        while( GlobalObject.instance.bIsWindow )
        {
            yield return null;
        }

        CommonWindowInst = Instantiate( CommonWindow );
        CommonWindowInst.SetParent( CanvasRoot, false );

        Text[] txt = CommonWindowInst.GetComponentsInChildren<Text>();
        foreach( Text tx in txt )
        {
            if( tx.name == "CommonMesText" )
            {
                tx.text = SystemText.instance.GetText( SystemText.ID.TEXT_058 );
            }
        }

        CommonWindowButton = CommonWindowInst.GetComponentInChildren<Button>();
        CommonWindowButton.onClick.AddListener(()=>{ GlobalObject.instance.bIsWindow = false; OnClickCloseCommonWindow(); });

        // Unlike the other CommonWindow messages this one also sets bIsWindow, so the
        // first-character and costume windows wait until it is closed, when its button clears bIsWindow.
        IsCommonWindow = true;
        GlobalObject.instance.bIsWindow = true;

        GlobalObject.instance.SaveGameData();
    }

    // 最初のキャラ獲得時のウィンドウ
    IEnumerator TutorialFirstCharacterGet()
    {
        // Waits 2.5 s, then for bIsWindow and then IsCommonWindow to clear, so it follows the
        // first-clear message instead of covering it. It then sets bIsWindow, which holds other
        // windows back until that flag is cleared.
        yield return new WaitForSeconds( 2.5f );
        while( GlobalObject.instance.bIsWindow )
        {
            yield return null;
        }
        while( IsCommonWindow )
        {
            yield return null;
        }

        TutorialFirstGetHoshikuiInst = Instantiate( TutorialFirstGetHoshikui );
        TutorialFirstGetHoshikuiInst.SetParent( CanvasRoot, false );
        TutorialFirstGetHoshikuiInst.gameObject.SetActive( true );
        GlobalObject.instance.bIsWindow = true;

        GlobalObject.instance.SaveGameData();
    }

    // コスチューム獲得時のウィンドウ
    IEnumerator TutorialFirstCostume()
    {
        // Uses the same wait-then-claim-bIsWindow sequence as TutorialFirstCharacterGet.
        yield return new WaitForSeconds( 2.5f );
        while( GlobalObject.instance.bIsWindow )
        {
            yield return null;
        }
        while( IsCommonWindow )
        {
            yield return null;
        }

        TutorialFirstGetCostumeInst = Instantiate( TutorialFirstGetCostume );
        TutorialFirstGetCostumeInst.SetParent( CanvasRoot, false );
        TutorialFirstGetCostumeInst.gameObject.SetActive( true );
        GlobalObject.instance.bIsWindow = true;

        GlobalObject.instance.SaveGameData();
    }

    // 最初のクリアー以降のウィンドウ
    IEnumerator TutorialFirstAfterAreaClearWindow()
    {
        // Uses the same wait-then-claim-bIsWindow sequence as the character and costume windows.
        yield return new WaitForSeconds( 2.5f );
        while( GlobalObject.instance.bIsWindow )
        {
            yield return null;
        }
        while( IsCommonWindow )
        {
            yield return null;
        }

        TutorialFirstAfterAreaClearInst = Instantiate( TutorialFirstAfterAreaClear );
        TutorialFirstAfterAreaClearInst.SetParent( CanvasRoot, false );
        TutorialFirstAfterAreaClearInst.gameObject.SetActive( true );
        GlobalObject.instance.bIsWindow = true;

        GlobalObject.instance.SaveGameData();
    }

    // アプリ終了
    public void SetQuitWindow()
    {
        // Stops repeated Escape frames from stacking quit windows.
        if( IsQuitWindow )
        {
            return;
        }

        IsQuitWindow = true;
        QuitWindowInst = Instantiate( QuitWindow );
        QuitWindowInst.SetParent( CanvasRoot, false );
        QuitWindowInst.gameObject.SetActive( true );

        Button[] dia = QuitWindowInst.GetComponentsInChildren<Button>();
        int i = 0;
        foreach( Button d in dia )
        {
            // i is declared outside the loop, so each lambda needs its own copy; without it every
            // button would pass the final value of i.
            int tmp = i;
            d.onClick.AddListener(()=>OnClickQuitWindowButton(tmp));
            i++;
        }
    }
    public void OnClickQuitWindowButton(int n)
    {
        SoundManager.instance.PlaySE(0);
        Button[] b = QuitWindowInst.GetComponentsInChildren<Button>();
        foreach( Button bt in b )
        {
            bt.onClick.RemoveAllListeners();
        }
        Destroy( QuitWindowInst.gameObject );
        IsQuitWindow = false;
        // Only button 0 asks to quit; the next Update saves and quits.
        if( n == 0 )
        {
            quitFlag = true;
        }
    }

    // 日が変わったと過ったことにする（デバッグ用のボタン）
    public void OnClickDebugProgressADay()
    {
        // 1000*60*60*24 is 86,400,000, one day counted in milliseconds; it fits in an int.
        GlobalObject.SetAdditionalTime( 1000*60*60*24 );
    }

    // スタミナを増やすウィンドウにて報酬ビデオが失敗したときの表示
    public void RewardErrorWarning()
    {
        StartCoroutine( _RewardErrorWarning() );
    }
    IEnumerator _RewardErrorWarning()
    {
        // Waits 0.25 s so the ad's close can settle, then for any bIsWindow window to clear.
        yield return new WaitForSeconds( 0.25f );
        while( GlobalObject.instance.bIsWindow )
        {
            yield return null;
        }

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
        // This handler, unlike OnClickCloseCommonWindow, reopens the stamina-out window
        // afterwards.
        CommonWindowButton.onClick.AddListener(()=>OnClickCloseCommonWindowRewardError());

        IsCommonWindow = true;
    }

    public void OnClickCloseCommonWindowRewardError()
    {
        SoundManager.instance.PlaySE(0);
        CommonWindowButton.onClick.RemoveAllListeners();
        IsCommonWindow = false;
        Destroy( CommonWindowInst.gameObject );

        // Returns the player to the stamina-out choices so they can try the ad again or pick
        // another option.
        SetStaminaOutWindow();
    } 
}
