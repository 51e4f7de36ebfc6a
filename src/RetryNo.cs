using UnityEngine;
using UnityEngine.SceneManagement ;

public class RetryNo : MonoBehaviour {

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
        // The star bonus is cleared on leaving so it does not carry into the next play.
        GlobalObject.SetHoshiBonus(0);
        SceneManager.LoadScene("Menu");
        // The menu reads gGameScene to open on stage select after the scene load.
        GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeStageSelect;
    }
}
