/*
 * Opens a treasure box when the player collides with it and runs the FlyStar coroutine. The
 * coroutine parents the Stars to the box and pulls them toward the player. It then spreads them
 * outward along evenly spaced directions, recolors them, and steers each toward a point near the
 * top-left of the camera view, faster each frame. StarAcceles holds per-star directions in the
 * spread phase and per-frame velocities in the flight phase. Each star that arrives calls
 * player.eatHoshi once, and all stars are destroyed after the last one arrives.
 */
using UnityEngine;
using System.Collections;
public class TreasureBox : MonoBehaviour {

    GameObject playerObj;
    Player player;

    Animator anim;

    bool isOpen = false;
    private int waitTime = 0;

    public GameObject[] Stars; // 稲妻
    Camera MainCamera;

    public float GatherTime = 0.3f; // 出現する前に中央に集約している時間
    public float CircleTime = 0.3f; // 出現してくるくる回る時間
    public float CircleSpeed = 5.0f; // 稲妻移動速度

    public float MoveStartSpeed = 0.1f; // カメラに飛んでくる初速度
    public float Accele = 8.0f; // 1フレーム経つと増える加速度

    Vector2[] StarAcceles; // 稲妻の加速度一覧
    public ParticleSystem[] EndParticles;

    public Color ChengeColor;
    // Use this for initialization
    void Start () {
        playerObj = GameObject.FindGameObjectWithTag("Player");
        player = playerObj.GetComponent<Player>();

        // アニメーションの取得
        anim = GetComponent<Animator>();

        MainCamera = GameObject.FindObjectOfType(typeof(Camera)) as Camera;

        // Sized to match Stars, since both arrays are indexed together in FlyStar. Stars must
        // therefore be assigned before Start runs.
        StarAcceles = new Vector2[Stars.Length];
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // プレイヤーが接触した場合
        if (col.gameObject.CompareTag("Player"))
        {
            // 宝箱を開けるアニメーションを再生
            isOpen = true;
            anim.SetTrigger("IsOpen");
            // Disabling the collider stops later contacts from starting a second FlyStar.
            GetComponent<BoxCollider2D>().enabled = false;

            StartCoroutine("FlyStar");
        }
    }

    // 宝箱接触したら、星を飛ばす
    IEnumerator FlyStar()
    {
        // 終わってから飛びたいのでOFF切る
        foreach (var p in EndParticles)
        {
            var em = p.emission;
            em.enabled = false;
        }

        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].transform.parent = transform;
        }

        // 中央に集合する
        float startTime = Time.time;
        float endTime = Time.time + GatherTime;
        while (endTime > Time.time)
        {
            for (int i = 0; i < Stars.Length; i++)
            {
                Vector3 gatherVec = playerObj.transform.position - Stars[i].transform.position;
                // The step fraction grows from 0 toward 1 over GatherTime, so each frame closes a
                // growing share of the remaining gap. Halfway through, a star moves half its
                // remaining distance to the player in that frame.
                float gatherSpeed = (Time.time - startTime) / GatherTime;
                Stars[i].transform.position += gatherVec * (gatherSpeed);
            }
            yield return 0;
        }

        // プレイヤーの中央から等間隔になるように方向を配置する

        // 最初を回転方向に移動させる
        float startAngle = Random.Range(0.0f, 360);
        // 何度ずつ移動させるか
        float distanceAngle = 360.0f / Stars.Length;

        // Directions are evenly spaced from a random start. With 4 stars and startAngle 10, they
        // are 10, 100, 190 and 280 degrees.
        for (int i = 0; i < StarAcceles.Length; i++)
        {
            // 角度からベクトルを算出
            float angle = (startAngle + (distanceAngle * i)) % 360;
            // Degrees become radians here, and cos and sin then give a unit vector pointing along
            // that angle.
            float rad = angle * ((Mathf.PI * 2) / 360);

            StarAcceles[i] = new Vector2(Mathf.Cos(rad),Mathf.Sin(rad));

            // 初期の加速度は正規化する
            StarAcceles[i].Normalize();
        }

        // 回転
        startTime = Time.time;
        endTime = Time.time + CircleTime;
        while (endTime > Time.time)
        {
            // circlebreak falls from 1 to 0, so the offset CircleSpeed*(1-circlebreak²) eases out.
            // At the midpoint circlebreak is 0.5, and the star sits 0.75 of CircleSpeed from the
            // player.
            float circlebreak = (endTime - Time.time) / CircleTime;

            for (int i = 0; i < Stars.Length; i++)
            {
                // プレイヤーから外方向に移動
                Stars[i].transform.position = playerObj.transform.position + ((Vector3)StarAcceles[i] * CircleSpeed * (1-(circlebreak*circlebreak))) ;
            }
            yield return 0;
        }

        // 回転後色を変化
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].GetComponent<SpriteRenderer>().color = ChengeColor;
        }
        
        // 一定間隔で回った後カメラの中心方向に移動する

        //  カメラに方向を合わせる
        for (int i = 0; i < StarAcceles.Length; i++)
        {
            // Viewport point (0.05, 0.9) is near the top-left of the camera view. The flight loop
            // below recomputes it every frame, so the target follows the camera.
            Vector3 targetPos = MainCamera.ViewportToWorldPoint(new Vector3(0.05f, 0.9f,0));
            Vector2 targetVec = targetPos - Stars[i].transform.position;

            // 初速をMoveStartSpeedほどにする
            StarAcceles[i] = targetVec.normalized * MoveStartSpeed; 
        }

        // 移動
        int finishCount = StarAcceles.Length;
        bool[] isEnds = new bool[StarAcceles.Length];
        for (int i = 0; i < isEnds.Length; i++)
        {
            isEnds[i] = false;
        }

        while (finishCount > 0)
        {
            Vector3 targetPos = MainCamera.ViewportToWorldPoint(new Vector3(0.05f, 0.9f, 0));

            for (int i = 0; i < Stars.Length; i++)
            {
                // 当たり判定とかなくす
                if (isEnds[i]) continue;

                // カメラ方向に向かわせる
                Stars[i].transform.position += (Vector3)StarAcceles[i];

                Vector2 targetVec = targetPos - Stars[i].transform.position;

                // 加速度の更新 //
                Vector2 oldAcceles = StarAcceles[i];

                // Each frame the velocity is turned fully toward the target, and its length grows
                // by Accele percent. With MoveStartSpeed 0.1 and Accele 8, the per-frame step goes
                // 0.1, 0.108, about 0.1166, and so on.
                StarAcceles[i] = targetVec.normalized * StarAcceles[i].magnitude * (1+(Accele/100));

                // 加速度が完全に逆だったら(90度曲がる時間で方向転換)
                if (Vector2.Angle(oldAcceles, StarAcceles[i]) > 90)
                {
                    finishCount--;
                    isEnds[i] = true;

                    player.eatHoshi();

                    // Renderを消す
                    Stars[i].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {

                    // 画面内に収める
                    Vector3 CameraCheck = MainCamera.WorldToViewportPoint(Stars[i].transform.position);

                    float newX = CameraCheck.x;
                    float newY = CameraCheck.y;

                    bool isOut = false;

                    // A star outside the view is clamped back to its edges. The left bound is
                    // 0.05, the same x as the target point.
                    if (CameraCheck.x < 0.05f)
                    {
                        newX = 0.05f;
                        isOut = true;
                    }
                    else if( CameraCheck.x > 1.0f)
                    {
                        newX = 1.0f;
                        isOut = true;
                    }

                    if (CameraCheck.y < 0.0f)
                    {
                        newY = 0.0f;
                        isOut = true;
                    }
                    else if( CameraCheck.y > 1.0)
                    {
                        newY = 1.0f;
                        isOut = true;
                    }

                    if (isOut)
                    {
                        // 画面外に行ったら、回りこませる
                        Vector3 newPos = MainCamera.ViewportToWorldPoint(new Vector3(newX, newY, 0)) ;

                        // zは0に(ViewPortのzは外に出すときに使うので0だと一生出られない)
                        Stars[i].transform.position = new Vector3(newPos.x, newPos.y, 0);
                    }
                }
            }
            yield return 0;
        }

        // 全てのスターを消す
        for (int i = 0; i < Stars.Length; i++)
        {
            // This is reached only after every star has set its isEnds flag.
            Object.Destroy(Stars[i].gameObject);
        }
    }
}
