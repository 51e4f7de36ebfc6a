/*
 * Shows a balloon with the current star bonus while GlobalObject reports one, and hides it once
 * the bonus is zero or below. Each frame it searches BonusDisp's children by name for the balloon
 * animator and its two labels. IsIn makes the In and Out triggers fire once per change rather than
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusDisplayControl : MonoBehaviour {
	
    public GameObject BonusDisp;

    private bool IsIn;

	void Start () {
        IsIn = false;
	}

    // Update is called once per frame
    void Update()
    {
        Animator[] AnimeStorage = BonusDisp.GetComponentsInChildren<Animator>();

		// ボーナス終了
		if(GlobalObject.GetHoshiBonus() <= 0)
        {
            foreach (var Anime in AnimeStorage)
            {
                if (Anime.name == "CharacterOnMenuWrapBalloon")
                {
                    // Out fires only after an earlier In, so a bonus of zero at start triggers
                    // nothing.
                    if (IsIn)
                    {
                        IsIn = false;
                        Anime.SetTrigger("Out");
                    }
                }
            }
            return;
        }
        Text[] TextStorage = BonusDisp.GetComponentsInChildren<Text>();

        foreach (var Text in TextStorage)
        {
            if (Text.name == "CharacterOnMenuWrapBalloonEffectName")
            {
       			Text.text = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_060), GlobalObject.GetHoshiBonus());
            }
            if (Text.name == "CharacterOnMenuWrapBalloonEffectCount")
            {
                // The In trigger is reached only through the count label, so the balloon never
                // enters if no label has this name.
                Text.text = SystemText.instance.GetText(SystemText.ID.TEXT_061);
                foreach (var Anime in AnimeStorage)
                {
                    if (Anime.name == "CharacterOnMenuWrapBalloon")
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
