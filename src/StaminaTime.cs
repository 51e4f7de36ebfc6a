/*
 * Slides a power panel onscreen after InTime seconds without input while no item bonus time
 * remains, and slides it back out by its width on any touch or key. OutTime marks when the idle
 * wait starts. Input resets it, each finished slide resets it, and PowerIn sets it near zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 残りパワーを、所定時間（３秒）経つとフェードインアウト
public class StaminaTime : MonoBehaviour {
	
	public RectTransform MoveRect;

    public float InTime = 3f;

    public float MoveTime = 0.5f;

    private float OutTime;

    //UIが表示されているかどうか
    private bool isIn;
    /// <summary>
    /// Holds the running slide so that a new slide can stop it first. Each slide eases out: halfway
    /// through MoveTime it has covered 87.5% of the way.
    /// </summary>
    private Coroutine corMove;

    //UIを移動させる
    private IEnumerator Move(float targetX)
    {
        //座標の初期値セット
        var StartX = MoveRect.anchoredPosition.x;

        //コルーチン開始時間
        var StartTime = Time.time;

        //現在の経過時間が移動にかかる時間を超えるまで繰り返す
        while (MoveTime + StartTime > Time.time)
        {
            //経過時間の割合を取得する
            var per = (StartTime + MoveTime - Time.time) / MoveTime;

            //割合に合わせて座標を移動させていく
            MoveRect.anchoredPosition = new Vector2((1 - per * per * per) * (targetX - StartX) + StartX, MoveRect.anchoredPosition.y);

            //次のフレームまで処理を止める
            yield return 0;
        }

        OutTime = Time.time;

        yield break;
    }

	public void PowerIn()
	{
		// With OutTime near zero and isIn cleared, the next Update can slide the panel in at once
		// if no item bonus time remains.
		OutTime = float.Epsilon;
		isIn = false;
	}

	// Use this for initialization
	void Start () {
        //sizeDeltaは幅の長さ
        MoveRect.anchoredPosition = new Vector2(MoveRect.sizeDelta.x, MoveRect.anchoredPosition.y);
        OutTime = Time.time;

    }
	
	// Update is called once per frame
	void Update () {
        // 画面にでてくる
        if (!isIn && InTime + OutTime < Time.time && GlobalObject.GetHoshiBonusByItemRemainTime() == 0)
        {
            isIn = true;

            if (corMove != null)
                StopCoroutine(corMove);

            corMove = StartCoroutine(Move(0));
        }
        // 画面からでていく
        else if (Input.touchCount > 0 || Input.anyKey)
        {
            // Input is checked only when the slide-in case fails, and each touch or key restarts
            // the idle wait.
            OutTime = Time.time;
            if (isIn)
            {
                isIn = false;

                if (corMove != null)
                    StopCoroutine(corMove);

                corMove = StartCoroutine(Move(MoveRect.sizeDelta.x));
            }
        }
    }
}
