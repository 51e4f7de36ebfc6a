using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字を画像に変換
/// </summary>
public class NumToImage : MonoBehaviour {

    public Sprite[] NumberImages;

    public int Number = 1;

	/// <summary>
	/// Runs in the editor when values change, so the sprite updates as you edit.
	/// </summary>
	void OnValidate () {
        SetUp(Number);
    }

    /// <summary>
    /// Clamps Num into 0..NumberImages.Length-1, e.g. 12 with 10 sprites shows sprite 9.
    /// </summary>
    public void SetUp(int Num)
    {
        // With no sprites yet, as while the component is set up in the editor, there is nothing to show.
        if (NumberImages.Length == 0)
        {
            return;
        }
        if (Num >= NumberImages.Length)
        {
            Number = NumberImages.Length - 1;
        }
        else if (Num < 0)
        {
            Number = 0;
        }
        else
        {
            Number = Num;
        }

        GetComponent<Image>().sprite = NumberImages[Number];
    }

}
