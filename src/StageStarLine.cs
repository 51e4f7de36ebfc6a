/*
 * Holds the line images joining a stage's stars and recolors them. Start fills LineImageComp with
 * each line's Image, replacing whatever was assigned there. ChengeColor then applies one color to
 * all of them. isChenge lets only the first call take effect, so later calls leave the color as it
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

// ５つの星の間の接続
public class StageStarLine : MonoBehaviour {

    // 使用イメージ
    public Sprite useImage;
    // 幅
    public float Bold;
    // 色
    public Color LineColor;
    // 目標
    public RectTransform[] targetStars;
    // 接続
    public RectTransform[] LineImages;
    public Image[] LineImageComp;
    // 色を変えたかどうか
    private bool isChenge = true;
    
	// Use this for initialization
	void Start ()
    {
        LineImageComp = new Image[LineImages.Length];
        for (int i = 0; i < LineImages.Length;i++)
        { 
            LineImageComp[i] = LineImages[i].GetComponent<Image>();
        }
	}

    public void ChengeColor(Color _color)
    {
        // 最初の一回だけ
        if (isChenge)
        {
            isChenge = false;

            LineColor = _color;
            for (int i = 0;i < LineImageComp.Length;i++)
            {
                LineImageComp[i].color = LineColor;
            }
        }
    }
}
