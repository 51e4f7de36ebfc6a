/*
 * Controls a scene that does no setup of its own. On Android or the Windows player, holding Escape
 * saves game data and quits the application; the quit button instead returns to the Menu scene in
 * option-menu mode.
 */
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

[AddComponentMenu("Scenes/TradeLaw")]
public class TradeLaw : MonoBehaviour
{

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                // Saving comes first so progress is written before Application.Quit.
                GlobalObject.instance.SaveGameData();
                Application.Quit();
                return;
            }
        }
    }


    public void OnClickQuit()
    {
        // Set before LoadScene so the Menu scene opens in the option menu rather than its previous
        // mode.
        GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeOptionMenu;
        SceneManager.LoadScene("Menu");
    }

}
