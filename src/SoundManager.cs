/*
 * Keeps one audio object alive across scenes and plays music and sound effects from the
 * AudioSources on it and its children. Start splits that array: the first three sources are music
 * tracks and the next four receive the SEData clips, so music n uses index n and effect n uses
 * index n + 3. Volumes come from GlobalObject on each play, and Start must run before any play
 * call because soundData is null until then.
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

[AddComponentMenu("Audio/Sound Manager")]
public class SoundManager : MonoBehaviour
{

    public static SoundManager instance;

    // Sound effect numbers for PlaySE, which plays SE 0..3: SE_007 is the OK sound (SE 0), SE_008 the pause sound.
    public enum ESEID { SE_007, SE_008 }

    private AudioSource[] soundData;

    private int bgmNum;
    private int bgmNowPlaying;

    private int seNum;


    public AudioClip[] SEData;


    private void Awake()
    {
        if (instance != null)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        else if (instance == null)
        {
            instance = this;
        }
        // This also runs for a duplicate, whose object Destroy removes at the end of the frame.
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }


    // Use this for initialization
    private void Start()
    {
        // Needs at least seven sources in hierarchy order and at least four SEData clips, or the
        // loop below throws.
        soundData = GetComponentsInChildren<AudioSource>();

        bgmNum = 3;
        bgmNowPlaying = -1;

        seNum = 4;
        for (int i = 0; i < seNum; i++)
        {
            // Example: SEData[2] goes on soundData[5].
            soundData[i + bgmNum].clip = SEData[i];
            soundData[i + bgmNum].volume = GlobalObject.gSEVolume;
        }

    }

    // Update is called once per frame
    private void Update()
    {

    }


    public void PlayBGM(int no)
    {
        if (no < 0 || bgmNum <= no)
        {
            return;
        }

        bgmNowPlaying = no;

        // An out-of-range global volume is clamped and written back, e.g. 1.4 becomes 1.
        if (GlobalObject.gBGMVolume < 0)
        {
            GlobalObject.gBGMVolume = 0;
        }
        else if (GlobalObject.gBGMVolume > 1)
        {
            GlobalObject.gBGMVolume = 1;
        }

        soundData[no].volume = GlobalObject.gBGMVolume;
        // A track already playing is not stopped here; the title scene calls StopBGM first.
        soundData[no].Play();
    }

    public void StopBGM()
    {
        if (bgmNowPlaying != -1)
        {
            soundData[bgmNowPlaying].Stop();
        }

        bgmNowPlaying = -1;
    }

    public void UpdateBGMVolume()
    {
        // Unlike PlayBGM, this copies gBGMVolume without clamping it.
        if (bgmNowPlaying != -1)
        {
            soundData[bgmNowPlaying].volume = GlobalObject.gBGMVolume;
        }
    }


    public void PlaySE(int no)
    {
        if (no < 0 || seNum <= no)
        {
            return;
        }

        // Example: PlaySE(0) plays soundData[3].
        no += bgmNum;

        soundData[no].volume = GlobalObject.gSEVolume;
        // PlayOneShot lets repeated effects overlap on one source instead of restarting it.
        soundData[no].PlayOneShot(soundData[no].clip);
    }

}
