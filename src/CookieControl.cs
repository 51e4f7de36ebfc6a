/*
 * Shows the item-based star bonus on the Cookie object, with a countdown of its remaining time.
 * Each frame it finds the Cookie animator and the CookieText and CookieTime labels by name. IsIn
 * keeps the In and Out triggers to one per change, so Out fires only after an earlier In.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookieControl : MonoBehaviour {
    public GameObject Cookie;

    private bool IsIn;
    void Start () {
        IsIn = false;
	}

    // Update is called once per frame
    void Update()
    {
        Animator[] AnimeStorage = Cookie.GetComponentsInChildren<Animator>();

        if (GlobalObject.GetHoshiBonusByItem() <= 0)
        {
            foreach (var Anime in AnimeStorage)
            {
                if (Anime.name == "Cookie")
                {
                    if (IsIn)
                    {
                        IsIn = false;
                        Anime.SetTrigger("Out");
                    }
                }
            }
            return;
        }
        Text[] TextStorage = Cookie.GetComponentsInChildren<Text>();

        foreach (var Text in TextStorage)
        {
            if (Text.name == "CookieText")
            {
       			Text.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_060), GlobalObject.GetHoshiBonusByItem());
            }
            if (Text.name == "CookieTime")
            {
                // The remaining time is in milliseconds: 125000 becomes 125 seconds and shows as
                // 2:05, because {1,2:D2} pads the seconds to two digits.
                long time = GlobalObject.GetHoshiBonusByItemRemainTime() / 1000;
                long minutes = time / 60;
                long seconds = time % 60;
                Text.text = string.Format("{0}:{1,2:D2}", minutes, seconds);
                foreach (var Anime in AnimeStorage)
                {
                    if (Anime.name == "Cookie")
                    {
                        if (!IsIn)
                        {
                            IsIn = true;
                            Anime.SetTrigger("In");
                        }
                    }
                }
            }
        }
    }
}
