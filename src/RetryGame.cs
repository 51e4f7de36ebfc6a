using UnityEngine;
using UnityEngine.UI;

public class RetryGame : MonoBehaviour
{
	public Text StaminaNowText;
	public Text StaminaMaxText;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Refreshed every frame so both texts follow stamina changes while shown.
		StaminaNowText.text = GlobalObject.GainStamina (0).ToString ();
		StaminaMaxText.text = "/" + GlobalObject.GainStaminaMax ().ToString ();
	}
}
