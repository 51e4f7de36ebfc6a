/*
 * Fills the purchase popup with stars owned, the price and the remainder. If the remainder is
 * negative, as when 50 owned and 80 to pay give -30, the remainder turns red and the buy button is
 * disabled; otherwise the button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCosPopup : MonoBehaviour {

    public Text HaveStar;
    public Text PayStar;
    public Text SubtotalStar;
    public Animator ButtonAnim;

    public void Set (int have,int pay)
    {
        var subtoal = have - pay;

        HaveStar.text = string.Empty + have;
        PayStar.text = string.Empty + pay;

        SubtotalStar.text = string.Empty + subtoal;

        if( subtoal < 0)
        {
            SubtotalStar.color = Color.red;

            ButtonAnim.SetTrigger("Disabled");
            ButtonAnim.transform.GetComponent<Button>().interactable = false;
        }
        else
        {
            ButtonAnim.transform.GetComponent<Button>().interactable = true;
        }
    }
	
	void Start () {
	
	}
}
