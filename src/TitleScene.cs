/*
 * Runs the title screen. Start hides the three debug buttons, shows the version text and sends a
 * local notification through an Android Java plugin. The start, credits and information buttons
 * each play sound effect 0; on the first run (flag 0 still 0) they switch to music 2, set the flag
 * and load the OP scene, otherwise they choose a MenuControl mode and load Menu. On Android or the
 * Windows player, Escape opens a quit dialog whose first button sets quitFlag, which the next
 * Update turns into a save and Application.Quit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Timers;
using SimpleJSON;
using UnityEngine.UI;
using Stores;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing.Security;
using GoogleMobileAds;
using GoogleMobileAds.Common;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine;
using Poly2Tri;
using Ferr;

[AddComponentMenu("Scenes/TitleScene")]
public class TitleScene : MonoBehaviour
{

    public RectTransform CanvasRoot;

    public Button DebugMenuButton;
    public Button DebugMenuOffButton;
    public Button DebugMenuProgressADay;


    public Text VerText;


    // QuitWindow
    public RectTransform QuitWindow;
    /// <summary>
    /// Live copy of the QuitWindow prefab; it exists only while IsQuitWindow is true.
    /// </summary>
    private RectTransform QuitWindowInst;
    private bool IsQuitWindow;


    /// <summary>
    /// Set true in Start and never cleared in this class, so the click guards only turn away clicks
    /// that arrive before Start.
    /// </summary>
    private bool startableFlag;

    /// <summary>
    /// Set by the dialog's first button and acted on in Update rather than inside the click
    /// handler.
    /// </summary>
    private bool quitFlag;


    private void OnGUI()
    {
    }

    // Use this for initialization
    private void Start()
    {
        startableFlag = true;

        quitFlag = false;


        DebugMenuButton.gameObject.SetActive(false);
        DebugMenuOffButton.gameObject.SetActive(false);
        DebugMenuProgressADay.gameObject.SetActive(false);


        VerText.text = GlobalObject.instance.DrawVersion;


        // ローカル通知使用検証コード
        AndroidJavaObject pluginClass = new AndroidJavaObject("com.jalveren.LocalNotification");
        if (pluginClass != null)
        {
            pluginClass.Call("sendNotification", 10, 1, "ようこそ", "もきゅ");
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // GetKey is true on every frame the key is held; the IsQuitWindow check in SetQuitWindow
        // keeps that from opening more than one dialog.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                SetQuitWindow();
            }
        }

        if (quitFlag)
        {
            // Saving comes before Application.Quit so game data is written before the app closes.
            GlobalObject.instance.SaveGameData();
            Application.Quit();
            return;
        }
    }


    public void OnClickGameStart()
    {
        if (!startableFlag)
        {
            return;
        }

        SoundManager.instance.PlaySE(0);

        // Set before the first-run check, so both the OP and Menu paths see these values.
        GlobalObject.gReturnTitle = false;
        GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeAreaSelect;

        // Flag 0 marks that OP has been shown; setting it to 1 before loading sends later presses
        // to Menu.
        if (GlobalObject.GetFlag(0) == 0)
        {
            SoundManager.instance.StopBGM();
            SoundManager.instance.PlayBGM(2);

            GlobalObject.SetFlag(0, 1);
            SceneManager.LoadScene("OP");
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
    }

    public void OnClickGotoCredits()
    {
        if (!startableFlag)
        {
            return;
        }

        SoundManager.instance.PlaySE(0);

        if (GlobalObject.GetFlag(0) == 0)
        {
            SoundManager.instance.StopBGM();
            SoundManager.instance.PlayBGM(2);

            GlobalObject.SetFlag(0, 1);
            SceneManager.LoadScene("OP");
        }
        else
        {
            // On the first-run path above, neither gReturnTitle nor gGameScene is changed.
            GlobalObject.gReturnTitle = true;
            SceneManager.LoadScene("Menu");
            // Assigned after LoadScene, which still works because the load completes on the next
            // frame.
            GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeCreditsViewer;
        }
    }

    public void OnClickGotoInformation()
    {
        if (!startableFlag)
        {
            return;
        }

        SoundManager.instance.PlaySE(0);

        if (GlobalObject.GetFlag(0) == 0)
        {
            SoundManager.instance.StopBGM();
            SoundManager.instance.PlayBGM(2);

            GlobalObject.SetFlag(0, 1);
            SceneManager.LoadScene("OP");
        }
        else
        {
            GlobalObject.gReturnTitle = true;
            SceneManager.LoadScene("Menu");
            GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeNewsInformation;
        }
    }


    public void SetQuitWindow()
    {
        if (IsQuitWindow)
        {
            return;
        }

        IsQuitWindow = true;

        QuitWindowInst = UnityEngine.Object.Instantiate(QuitWindow);
        // worldPositionStays false keeps the prefab's local layout relative to the canvas.
        QuitWindowInst.SetParent(CanvasRoot, false);
        QuitWindowInst.gameObject.SetActive(true);

        // Buttons are numbered in GetComponentsInChildren order, e.g. the first of two buttons
        // gets 0 and the second 1.
        Button[] buttonArray = QuitWindowInst.GetComponentsInChildren<Button>();
        int cnt = 0;
        foreach (Button button in buttonArray)
        {
            int no = cnt; // delegate中から参照するdelegate内のデータ位置が常に一定にならないと正しく処理されないので
            button.onClick.AddListener(
                () =>
                {
                    OnClickQuitWindowButton(no);
                }
            );
            ++cnt;
        }
    }

    public void OnClickQuitWindowButton(int n)
    {
        SoundManager.instance.PlaySE(0);

        // Listeners are removed before Destroy, which only removes the object at the end of the
        // frame.
        Button[] buttonArray = QuitWindowInst.GetComponentsInChildren<Button>();
        foreach (Button button in buttonArray)
        {
            button.onClick.RemoveAllListeners();
        }
        UnityEngine.Object.Destroy(QuitWindowInst.gameObject);
        IsQuitWindow = false;

        // Any index other than 0 only closes the dialog.
        if (n == 0)
        {
            quitFlag = true;
        }
        return;
    }


    public void OnClickDebugMenuOpen()
    {
        SoundManager.instance.PlaySE(0);

        UnityEngine.SceneManagement.SceneManager.LoadScene("DebugMenu");
    }

    public void OnClickDebugMenuOff()
    {
        GlobalObject.instance.bDebug = false;
        DebugMenuButton.gameObject.SetActive(false);
        DebugMenuOffButton.gameObject.SetActive(false);
        DebugMenuProgressADay.gameObject.SetActive(false);
    }

    public void OnClickDebugProgressADay()
    {
        // 86,400,000 = 24 × 60 × 60 × 1000, so the added time is counted in milliseconds.
        GlobalObject.SetAdditionalTime(86400000L); // 1日たったことにする
    }


}
