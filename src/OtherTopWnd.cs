/*
 * Gives the active objects in ChengeObj the WndImg sprites in turn, skipping inactive ones and
 * wrapping: two sprites over three objects give 0, 1, 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherTopWnd : MonoBehaviour {

    public GameObject[] ChengeObj;
	public Sprite[] WndImg;

    // 表示中のオブジェクトの画像を順番に差し替える
    public void UpdateBG()
    {
		int spriteIndex = 0;
		foreach( GameObject wtObject in ChengeObj )
		{
			if( wtObject.activeInHierarchy )
			{
				wtObject.transform.GetComponent<Image>().sprite = WndImg[spriteIndex];
				spriteIndex = ++spriteIndex % WndImg.Length;
			}
		}
    }
}
