/*
 * Copies Number to whichever of two labels and a sprite number are assigned, in the editor through
 * OnValidate and at runtime in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageStarNumber : MonoBehaviour {

	public Text NonNumber;
	public Text NormalNumber;
	public NumToImage PerfectNumber;

	public int Number = 1;

	void OnValidate () {
		Set();
	}
	public void Set()
	{
		if(NonNumber != null)
		{
			NonNumber.text = string.Empty + Number;
		}
		if(NormalNumber != null)
		{
			NormalNumber.text = string.Empty + Number;
		}
		if(PerfectNumber != null)
		{
			PerfectNumber.SetUp(Number);
		}
	}
	
	// Use this for initialization
	void Start () {
        Set();
	}
}
