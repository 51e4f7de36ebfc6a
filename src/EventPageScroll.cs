/*
 * Steps through an event sequence one page per click: each click scrolls this RectTransform up by
 * MoveDistans and shows the next entry of EventTextStr as the subtitle. isPlay blocks clicks while
 * a scroll runs. Once the last text is showing, the next click loads nextScene, and when flag 0
 * equals 2 it first sets the option menu as the game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EventPageScroll : MonoBehaviour {

    private RectTransform myTrans;

    [SerializeField]
    private Text Subtitling;
    private Animator SubtitlingAnimator;
    [SerializeField]
    private string[] EventTextStr;
    private int TouchCount;

    [SerializeField]
	private float	MoveDistans		= 720f;
	[SerializeField]
	private float	TimeScale		= 10f;

    public string nextScene;

    private bool isPlay = true;

    public void OnClick()
    {
        // Length - 1 is the last index: with three texts, two clicks show entries 1 and 2 and the
        // third click loads the scene.
        if (isPlay && TouchCount < EventTextStr.Length - 1)
        {
            TouchCount++;
            StartCoroutine(ScrollPlay());
            isPlay = false;
        }
        else if(isPlay && nextScene != null)
        {
			if(GlobalObject.GetFlag( 0 ) == 2)
			{
				GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeOptionMenu;
			}
            SceneManager.LoadScene(nextScene);
        }
    }
    IEnumerator ScrollPlay()
    {
        var pos = myTrans.anchoredPosition;

        float endPos = pos.y + MoveDistans;

        SubtitlingAnimator.SetBool("isView", false);
        bool isSubtitlingChenge = false;

        while (Mathf.Abs(endPos - myTrans.anchoredPosition.y) > 0.1)
        {
            // Each frame moves 1/TimeScale of the remaining distance; with 10 and 720 the steps
            // are 72, 64.8, 58.3 and keep shrinking until within 0.1.
            float dx = ((endPos - myTrans.anchoredPosition.y) / TimeScale);

            myTrans.anchoredPosition = new Vector2(myTrans.anchoredPosition.x, myTrans.anchoredPosition.y + dx);

            if (!isSubtitlingChenge)
            {
                // The new text appears once less than half of MoveDistans remains; the subtitle
                // was hidden when the scroll began.
                if(Mathf.Abs(endPos - myTrans.anchoredPosition.y) / MoveDistans < 0.5)
                {
                    Subtitling.text = EventTextStr[TouchCount];
                    SubtitlingAnimator.SetBool("isView", true);
                    isSubtitlingChenge = true;
                }
            }
            yield return 0;
        }
        myTrans.anchoredPosition = new Vector2(myTrans.anchoredPosition.x, endPos);
        if (!isSubtitlingChenge)
        {
            Subtitling.text = EventTextStr[TouchCount];
            SubtitlingAnimator.SetBool("isView", true);
        }
        isPlay = true;

        yield break;
    }

    // Use this for initialization
    void Start()
    {
        myTrans = GetComponent<RectTransform>();

        SubtitlingAnimator = Subtitling.transform.GetComponent<Animator>();

        Subtitling.text = EventTextStr[0];
    }
}
