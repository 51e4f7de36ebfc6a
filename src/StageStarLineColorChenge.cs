/*
 * Sends one color to every listed StageStarLine; each line accepts only its first color, so repeat
 * calls change nothing.
 */
using UnityEngine;

public class StageStarLineColorChenge : MonoBehaviour {

    // 設定するもの
    public StageStarLine[] chengeObj;

    public Color chengeColor;
    
    public void StarLineChengeColor()
    {
        foreach(StageStarLine sObj in chengeObj)
        {
            sObj.ChengeColor(chengeColor);
        }
    }
}
