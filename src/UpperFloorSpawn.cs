/*
 * Cycles its child objects as rising floors. Initialize records the children and stacks them
 * upward. While isPlay is set, every child moves up at Speed. Every WaitingTime seconds, the child
 * at NextMoveIndex goes back to the local origin and FloorIn grows it from zero height, with the
 * index walking downward and wrapping.
 */
using UnityEngine;
using System.Collections;

public class UpperFloorSpawn : MonoBehaviour {

    GameObject[] Floors;

    private float LastSpawnTime;

    private int NextMoveIndex;

    [HideInInspector]
    public bool isPlay = false;

    public float StartTime;
    public float WaitingTime = 1.0f;
    public float Speed = 3.0f;

    private float Y_SCALE_SPEED = 2.0f; // スケールが変わる速度（高さ）

	public void SetIsPlay(bool _isPlay)
    {
        isPlay = _isPlay;

        if (_isPlay)
        {
            // Backdating by StartTime makes the first respawn come WaitingTime minus StartTime
            // seconds after play starts. For example, WaitingTime 1 and StartTime 0.4 give 0.6
            // seconds.
            LastSpawnTime = Time.time - StartTime;
        }
    }

    private void UpdateFloors()
    {
        // 独自移動しているから移動させる
        for (int i = 0; i < Floors.Length; i++)
        {
            Floors[i].transform.position += new Vector3(0, Speed * Time.deltaTime);
        }

        // ウェイトをまってから出現させる
        if (LastSpawnTime + WaitingTime <= Time.time)
        {
            // 最後から出現させる

            // 最初にsetActiveをtrueにするとupdate品物と動きそうだったから後から。
            // とりあえず最初の場所に戻してから動きを開始・・・とか
            Floors[NextMoveIndex].transform.localPosition = Vector3.zero;
            StartCoroutine("FloorIn",Floors[NextMoveIndex]);

            // ２つ繰り返しを違うタイミングで動かしているから番号をデクリメントさせる
            //  一個再利用したら一番後ろに移動？
            NextMoveIndex--;

            // Past index 0 the cycle wraps to the last child, so children are reused in reverse
            // order.
            if (NextMoveIndex < 0)
            {
                // 後ろまでいったら
                NextMoveIndex = Floors.Length - 1;
            }

            LastSpawnTime = Time.time;
        }
    }

    // いつもyscaleが0なのでスケールを上げる
    IEnumerator FloorIn(GameObject obj)
    {
        float yScale = 0.0f; // スケールを少しずつ大きくする
        while (yScale < 1.0f)
        {
            // At the default speed of 2, growth takes about half a second. The assignment after
            // the loop snaps any overshoot back to exactly 1.
            yScale += Y_SCALE_SPEED * Time.deltaTime;
            obj.transform.localScale = new Vector3(1, yScale, 1);
            yield return 0;
        }
        // 最後に大きさ整える
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    void Initialize()
    {
        // 子供を覚える
        Floors = new GameObject[transform.childCount];

        int i = 0;
        foreach (Transform Child in transform)
        {
            Floors[i] = Child.gameObject;
            i++;
        }

        // 子供を初期位置に置く
        // 開始時間足しているのは最初に一定にぱらぱらくる温度スケジュールがあったから
        for (int j = 0; j < Floors.Length; j++)
        {
                // With WaitingTime 1, Speed 3 and StartTime 0, children sit at y 0, 3, 6 and so
                // on. The spacing equals the distance a floor rises between spawns.
                float yOffset = WaitingTime * j * Speed + StartTime * Speed;
                Floors[j].transform.localPosition = new Vector3(0,yOffset,0);
        }

        // 一番上から開始したいのでデクリメントかけていく
        NextMoveIndex = Floors.Length - 1;
    }

    /// <summary>
    /// Reruns Initialize when inspector values change, so the editor layout reflects them.
    /// </summary>
    void OnValidate()
    {
        // 変更したらそれを反映する

        Initialize();
    }

    void Start()
    {
        Initialize();
    }

    void Update()
    {
        if (isPlay)
        {
            UpdateFloors();
        }
    }
}
