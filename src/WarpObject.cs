/*
 * Moves this object to target when the player enters its trigger and toggles its child objects.
 * With isStopBefore, the children start inactive and are switched on at the warp. Otherwise, with
 * isStopAfter, they are switched off at the warp.
 */
using UnityEngine;

public class WarpObject : MonoBehaviour {

    public Vector3 target;

    public bool isStopBefore; //行く前に子供を非アクティブにする
    public bool isStopAfter;  //行く後に子供を非アクティブにする

    /// <summary>
    /// Filled in Start. It is an empty array when there are no children, so the loops that use it
    /// then do nothing.
    /// </summary>
    GameObject[] myChildren; // 子供が持ってる親オブジェクト

	void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            // The object itself moves, and its children move with it as part of its transform
            // hierarchy.
            gameObject.transform.position = target;

            if (isStopBefore) //行く前に子供を非アクティブにする
            {
                // リセットする時に、本来のアクティブをかけ直す
                //リセット事態があるかわからない次第
                foreach (GameObject child in myChildren)
                {
                    child.SetActive(true);
                }
            }
            else if (isStopAfter)  //行く後に子供を非アクティブにする
            {
                foreach (GameObject child in myChildren)
                {
                    child.SetActive(false);
                }
            }
        }
    }

    void Start()
    {
        // chidrenの位置や角度変えたいから、あるかどうか調べる。なかったら何もしない
        if (gameObject.transform.childCount > 0)
        {
            // 中ワープするオブジェクトを覚える
            myChildren = new GameObject[gameObject.transform.childCount];
            // 添え字用
            int i = 0;

            foreach (Transform child in transform)
            {
                myChildren[i] = child.gameObject;
                i++;
            }
        }
        else
        {
            myChildren = new GameObject[0];
        }

        if (isStopBefore)
        {
            foreach (GameObject child in myChildren)
            {
                child.SetActive(false);
            }
        }
    }
}
