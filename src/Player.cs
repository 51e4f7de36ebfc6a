/*
 * Runs the player character in a side-scrolling stage as a state machine built around the shared
 * gameState field. Start builds the game canvas, pause window, optional ad object, character and
 * costume sprites and sound sources, then enters either the tutorial state or the ready state
 * depending on saved tutorial flags. Update handles the quit key, tutorial steps, jump particles,
 * the star slider and tap-to-jump. FixedUpdate applies run speed, fall detection, jump phases, the
 * goal countdown and boost decay. Collision and trigger callbacks handle landing, stuck knockback,
 * goal, retry, star pickup and turning. Pause and stamina windows are built at runtime with
 * listeners that call back into this class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using Anima2D;
using System.Linq;

/// <summary>
/// Start reads a Rigidbody2D, a CircleCollider2D, at least six AudioSource components and children
/// named JumpEffect and Model from this object, by type, index or name, without checking that they
/// exist.
/// </summary>
public class Player : MonoBehaviour
{
    #region define
    /// <summary>
    /// FixedUpdate does nothing in eTutorial, eReady, eKnockBack, eDown and eRetryGame. Update
    /// ignores taps in eKnockBack, eDown, eRetryGame and eReady. eMove and eWait are the grounded
    /// states from which a normal jump starts.
    /// </summary>
    public enum EGameState
    {           // ゲーム状態
        eTutorial,  // 初期演出
        eReady,     // ゲームスタート準備
        eMove,			// 通常移動
        eWait,      //停止
        eKnockBack,
        eDown,
        eJumpUp,		// 上昇中
        eHighJumpUp, //大ジャンプ
        eJumpDown,	// 落下中
        eRetryGame,     // ゲームオーバー
        eStageClear,    // ゲームクリア
    };
    #endregion

    #region public Field
    /// <summary>
    /// jump sets this directly as the upward velocity instead of adding it as a force, so every
    /// normal jump starts with the same rise speed whatever the fall speed was.
    /// </summary>
    public float jumpForce = 20f;
    public float moveSpeed = 5f;
    /// <summary>
    /// Expected to be +1 or -1. It is multiplied into the run velocity, the knockback push and the
    /// lost-star throw, and the SignBoardL and SignBoardR triggers flip it together with the
    /// object's X scale.
    /// </summary>
    public float direction = 1f;
    /// <summary>
    /// Applied when IsSwim is set, for example a moveSpeed of 5 becomes about 3.33 units per
    /// second.
    /// </summary>
    public float swimRate = 0.666666f;
    /// <summary>
    /// CollisionGround counts down one per ground callback in which the position has not changed at
    /// all. With 120, the 121st consecutive still callback causes a knockback. Any movement
    /// restores this value.
    /// </summary>
    public int knockBackCountMax = 120;
    /// <summary>
    /// Value the stuck counter is set to right after a knockback, so a player who stays stuck is
    /// knocked back again sooner unless they move in between.
    /// </summary>
    public int stumbleCount = 16;
    /// <summary>
    /// Knockback X velocity is speed * stumblePowerX * rate * -direction, and Y is |speed| * rate *
    /// stumblePowerY. With speed 5 and rate 1 the defaults give (-40, 10) when facing right.
    /// </summary>
    public float stumblePowerX = 8f;
    public float stumblePowerY = 2f;

    /// <summary>
    /// Counted down by one per physics step once the stage is cleared. The Result scene loads only
    /// at exactly 0, so it loads once. Below 0 FixedUpdate stops driving the run velocity.
    /// </summary>
    public int goalCount = 90;
    /// <summary>
    /// Update lets a tap call jump only while this is true.
    /// </summary>
    [HideInInspector]
    public bool IsJumpPermit = true;
    // PauseWindowUI
    public RectTransform Tutorial1;
    public RectTransform Tutorial2;
    public RectTransform Tutorial3;
    public RectTransform ForceClear;
    /// <summary>
    /// Panel instances created by UpdateTutorial. Each is created once, when its flag reads 1, and
    /// the flag is set to 2 right away.
    /// </summary>
    private RectTransform Tutorial1Inst;
    private RectTransform Tutorial2Inst;
    private RectTransform Tutorial3Inst;
    private RectTransform ForceClearInst;
    private RectTransform ForceNormalClearInst;
    /// <summary>
    /// Swapped onto the PauseButton image when the game resumes, with PlayButtonIcon shown while
    /// paused.
    /// </summary>
    public Sprite PauseButtonIcon;
    public Sprite PlayButtonIcon;

    // AfterEffect
    public GameObject hoshiLoseEffect;
    // JumpEffect
    private ParticleSystem jumpEffect;
    /// <summary>
    /// Original emission rate, saved in Start before the rate is set to zero. Update puts it back
    /// while the player is in the air.
    /// </summary>
    private ParticleSystem.MinMaxCurve jumpEffectEmissionRate;
    /// <summary>
    /// Tracks whether the saved rate is currently applied, so Update writes the emission module
    /// only when the airborne state changes.
    /// </summary>
    private bool JumpEffectIsPlay;
    /// <summary>
    /// Spawned at the player's position for jumps from eMove or eWait. FloatJumpEffect is spawned
    /// for jumps from any other state. Neither is spawned while swimming.
    /// </summary>
    public GameObject GroundJumpEffect;
    public GameObject FloatJumpEffect;
    // AdMob
    public GameObject AdMob;
    /// <summary>
    /// Created in Start only when global flag 19 reads 0.
    /// </summary>
    private GameObject AdMobInst;

    // SE
    public AudioClip jumpSE;
    /// <summary>
    /// Start assigns these clips to the AudioSource components in component order, with jumpSE
    /// going on the first source.
    /// </summary>
    public AudioClip getSE;
    public AudioClip openSE;
    public AudioClip springSE;
    public AudioClip goalJingle;
    public AudioClip startJingle;
    #endregion

    #region private Field
    //Player Move
    private float KNOCKBACK_INTERVAL = 0.25f;
    // UI
    private Text Number;
    /// <summary>
    /// Shows stars collected divided by the current stage's passing mark.
    /// </summary>
    private Slider HoshiSlider;
    // Move
    private Vector3 oldPos;
    private int knockBackCount;
    /// <summary>
    /// Time of the last knockback. Ground contact within KNOCKBACK_INTERVAL of it does not start
    /// the wake-up sequence.
    /// </summary>
    private float knockBackTime;
    private Rigidbody2D rb2D;
    private CircleCollider2D myCCol;
    /// <summary>
    /// Set to 15 by a star trigger and lowered by one per physics step. While it is above zero,
    /// jump also allows a jump from eJumpUp or eJumpDown, giving a mid-air jump.
    /// </summary>
    private int jumpTime;

    //GetHoshi
    private Text hoshiGetNum;
    //ぶつかった星の数
    private int hoshiGetNumber;
    // Speed
    private float moveSpeedPower;
    /// <summary>
    /// Per-step decay of the boost, equal to spd / cnt. For example spd 3 and cnt 60 remove 0.05
    /// per step, and the boost reaches 0 after 60 steps.
    /// </summary>
    private float moveSpeedReduce;
    public int moveSpeedCount = 0;

    public int loop = 3;
    // Animation
    private Animator anim;
    /// <summary>
    /// While true, FixedUpdate feeds a fixed 6 into the MoveSpeed animator float instead of the
    /// body's real horizontal speed.
    /// </summary>
    [HideInInspector]
    public bool isOnBeltConveyor;
    /// <summary>
    /// Canvas prefab loaded from Resources. GameUIInst is the live copy that every UI lookup in
    /// this class searches.
    /// </summary>
    private GameObject GameUI;

    // UI
    private GameObject GameUIInst;

    /// <summary>
    /// Shared by every update, collision and coroutine method here. Outside code can read and write
    /// it through getStatus and changeStatus or directly, since it is public.
    /// </summary>
    public EGameState gameState;

    /// <summary>
    /// When set, run speed is multiplied by swimRate, a tap jumps from any state Update lets
    /// through, no jump effect prefabs are spawned, and knockback is scaled down.
    /// </summary>
    public bool IsSwim;
    /// <summary>
    /// Set by the goal collision and the two forced-clear handlers. Once set, Update ignores taps,
    /// both collision entry callbacks ignore everything, and FixedUpdate runs the goal countdown.
    /// </summary>
    private bool ClearFlag = false;
    #region MenuWindow
    //Menu Window
    private GameObject PauseWindow;
    #endregion
    /// <summary>
    /// Hidden by FixedUpdate as soon as the clear countdown starts.
    /// </summary>
    private GameObject PauseButtonObj = null;

    // ChangeCostume
    private string[] costumePartsName;
    // SE
    private AudioSource sound01;
    private AudioSource sound02;
    private AudioSource sound03;
    private AudioSource sound04;
    private AudioSource sound05;
    private AudioSource sound06;

    // CheckStageClear
    private Camera MainCamera;

    /// <summary>
    /// Mask for the "ColliderMap" layer. Only the fall-detection raycast in FixedUpdate uses it.
    /// </summary>
    private int groundLayerMask;

    /// <summary>
    /// Counts consecutive physics steps in eMove or eWait with no ground within 0.3 units below.
    /// Starting from 0, the switch to falling happens on the seventh miss in a row, because the
    /// count is checked before it is incremented.
    /// </summary>
    private int FallCount = 0;
    private int FALL_COUNT_LIMIT = 5;

    private bool testBool = false;

    // 倒れた時のタイムリミットを測る用コルーチン
    private Coroutine WakeUpCor;

    private Coroutine WakeUpStopCor;

    private RectTransform CommonWindowInst;

    private Button CommonWindowButton;

    private RectTransform StaminaOutWindowInst;

    private Button[] StaminaOutWindowButton;

    /// <summary>
    /// Parent for the stamina-out and common windows. Those are placed under the canvas root, not
    /// inside the pause window.
    /// </summary>
    private RectTransform CanvasRoot;
    #endregion

    #region unity lifecycle
    // Use this for initialization
    void Start()
    {
        // Every counter and flag the clear and knockback logic reads is reset here, before the
        // state is chosen at the end of Start.
        ClearFlag = false;
        // 星をとった数表示？
        hoshiGetNumber = 0;
        // 星数格納(GlobalObject.csに格納して次シーンに移動)
        GlobalObject.SetHoshiNumber(hoshiGetNumber);

        //ジャンプによる移動力の加算量になる
        moveSpeedPower = 0;
        moveSpeedCount = 0;

        // Seeds the stuck check so that the first comparison is made against the spawn position.
        oldPos = this.transform.position;
        knockBackCount = knockBackCountMax;
        rb2D = GetComponent<Rigidbody2D>();
        // The player starts moving along +x at moveSpeed before FixedUpdate runs. The direction
        // field is not applied here.
        rb2D.velocity = new Vector2(moveSpeed, 0);
        myCCol = GetComponent<CircleCollider2D>();
        groundLayerMask = LayerMask.GetMask("ColliderMap");
        // The particle system stays enabled, but its rate is set to a constant 0 just below.
        // Nothing is emitted until Update restores the saved rate in the air.
        jumpEffect = transform.FindChild("JumpEffect").GetComponent<ParticleSystem>();

        ParticleSystem.EmissionModule emis = jumpEffect.emission;
        emis.enabled = true;
        jumpEffectEmissionRate = emis.rate;
        ParticleSystem.MinMaxCurve minMax = new ParticleSystem.MinMaxCurve(0);
        emis.rate = minMax;

        // 奥行き取得
        MainCamera = ((UnityEngine.Object.FindObjectOfType(typeof(CameraControl)) as CameraControl)).gameObject.GetComponent<Camera>();

        //UIオブジェクトを作って格納
        GameUI = (GameObject)Resources.Load("Prefabs/GameCanvas");
        GameUIInst = UnityEngine.Object.Instantiate(GameUI, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        //PoseButton登録
        Button[] ButtonObjects = GameUIInst.GetComponentsInChildren<Button>();
        // Every button named PauseButton gets the listener. If there is more than one,
        // PauseButtonObj ends up holding the last one found.
        foreach (Button sg in ButtonObjects)
        {
            if (sg.name == "PauseButton")
            {
                //ボタンにOnClickPauseを登録
                sg.onClick.AddListener(() => OnClickPauseButton());
                PauseButtonObj = sg.gameObject;
            }
        }
        PauseWindow = GameUIInst.transform.FindChild("PauseWnd").gameObject;

        //PauseWindow登録
        Button[] WindowButtons = PauseWindow.GetComponentsInChildren<Button>();
        // The buttons are wired before the window is hidden below, because GetComponentsInChildren
        // skips inactive objects by default. Each button's index comes from hierarchy order, and
        // OnClickPauseWindowButton reads 0 as resume, 1 as retry and 2 as back to menu.
        int i = 0;
        foreach (Button wb in WindowButtons)
        {
            // Copies the counter into a per-iteration local so each lambda keeps its own index.
            // Capturing i itself would give every button the final count.
            int j = i;
            wb.onClick.AddListener(() => OnClickPauseWindowButton(j));
            i++;
        }

        //ウィンドウを閉じる
        PauseWindow.SetActive(false);
        CanvasRoot = GameUIInst.GetComponent<RectTransform>();

        // 広告追加
        if(GlobalObject.GetFlag(19) == 0)
        {
            AdMobInst = UnityEngine.Object.Instantiate(AdMob, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        }

        //Hoshi表示場所検索
        Number = GameObject.Find("Num").GetComponent<Text>();
        hoshiGetNum = Number.GetComponent<Text>();
        hoshiGetNum.text = "0";
        // スライダー表示場所検索
        HoshiSlider = GameUIInst.GetComponentInChildren<Slider>();
        // Update rewrites this every frame from hoshiGetNumber, so 0 here only covers the first
        // frame.
        HoshiSlider.value = 0;

        // スプライトシートを検索
        // プレイヤーのスプライト格納パス取得
        string spriteFilePath = string.Format("Sprites/Character/Character{0:D3}",
            GlobalObject.instance.HoshikuiResID[GlobalObject.GetHoshikui()]);
        // The D3 format pads the resource ID to three digits, so ID 7 gives
        // "Sprites/Character/Character007".
        Debug.Log(spriteFilePath);
        //格納したパスからスプライトシートを格納
        Sprite[] spSheetC = Resources.LoadAll<Sprite>(spriteFilePath);

        //全てのスプライトにSpriteシートを入れる
        SpriteRenderer[] spr = GetComponentsInChildren<SpriteRenderer>();
        // Each renderer takes the sheet sprite whose name matches its own GameObject name.
        // Renderers with no match keep the sprite they already have.
        foreach (SpriteRenderer s in spr)
        {
            Sprite spF = Array.Find(spSheetC, sprite => sprite.name.Equals(s.name));
            if (spF != null)
            {
                s.sprite = spF;
            }
        }
        SpriteMeshInstance[] spm = GetComponentsInChildren<SpriteMeshInstance>();
        foreach (SpriteMeshInstance s in spm)
        {
            Sprite spF = Array.Find(spSheetC, sprite => sprite.name.Equals(s.name));
            if (spF != null)
            {
                s.spriteMesh.sprite = spF;
            }
        }

        // おすもうさんだったらサイズを調整する
        if (GlobalObject.gSelectedHoshikui == 2)
        {
            // Only selection 2 rescales the Model child to 0.275. Every other selection keeps the
            // prefab scale.
            transform.FindChild("Model").transform.localScale = new Vector3(0.275f, 0.275f, 1f);
        }

        // コスパーツのリストを作る
        costumePartsName = new string[15] { 
                "cloth_Costume",
                "clothL_Costume",
                "clothR_Costume",
                "neck_Costume",
                "hold_Costume_L",
                "hold_Costume_R",
                "shoesL_Costume",
                "shoesR_Costume",
                "mant_Costume",
                "waist_Costume",
                "hut_Costume",
                "fullFace_Costume",
                "ribbon_Costume",
                "holdL_Costume",
                "holdR_Costume"
        };

        // 取得したパーツリストに、該当パーツが無かったら透明化する
        foreach (var csn in costumePartsName)
        {
            // Every costume slot is first made fully transparent. The costume block below makes
            // opaque only the parts that the chosen costume sheet contains. Unity's bool
            // conversion treats a missing match as false.
            var cs = Array.Find(spr.ToArray(), SpriteRenderer => SpriteRenderer.name.Equals(csn));
            if (cs)
            {
                cs.color = new Color(0f, 0f, 0f, 0f);
            }
            var csm = Array.Find(spm.ToArray(), SpriteMeshInstance => SpriteMeshInstance.name.Equals(csn));
            if (csm)
            {
                csm.color = new Color(0f, 0f, 0f, 0f);
            }
        }

        // コスチュームを外していないなら衣装パーツを取得
        if (GlobalObject.GetCostume() >= 0)
        {
            // 格納パス取得
            spriteFilePath = string.Format("Sprites/Costume/Costume{0:D3}",
           GlobalObject.instance.CostumeResID[GlobalObject.GetCostume()]);
       
            // 格納したパスから該当着せ替えのスプライトシートを格納
            Sprite[] spC = Resources.LoadAll<Sprite>(spriteFilePath);

            // For these three costume resource IDs the hat mesh is drawn with sorting order 6
            // instead of 2.
            bool hutSort = false;
            if (GlobalObject.instance.CostumeResID[GlobalObject.GetCostume()] == 103
                || GlobalObject.instance.CostumeResID[GlobalObject.GetCostume()] == 104
                || GlobalObject.instance.CostumeResID[GlobalObject.GetCostume()] == 107)
            {
                hutSort = true;
            }


            // 取得したスプライトシートのパーツを、着せ替えのパーツにセットする
            foreach (var cst in spC)
            {
                // Matched parts get the costume sprite and full opaque white, which undoes the
                // transparency set above.
                SpriteRenderer cs = Array.Find(spr.ToArray(), SpriteRenderer => SpriteRenderer.name.Equals(cst.name));
                if (cs)
                {
                    cs.sprite = cst;
                    cs.color = new Color(1f, 1f, 1f, 1f);
                }

                SpriteMeshInstance csm = Array.Find(spm.ToArray(), SpriteMeshInstance => SpriteMeshInstance.name.Equals(cst.name));
                if (csm)
                {
                    csm.spriteMesh.sprite = cst;
                    csm.color = new Color(1f, 1f, 1f, 1f);

                    if (cst.name == "hut_Costume")
                    {
                        if (hutSort)
                        {
                            csm.sortingOrder = 6;
                        }
                        else
                        {
                            csm.sortingOrder = 2;
                        }
                    }
                }
            }

        }
        // Modelからアニメーション格納場所検索
        anim = transform.FindChild("Model").GetComponent<Animator>();
        //SEの取得
        AudioSource[] AudioSources = GetComponents<AudioSource>();
        // The sounds are bound by component index, so the order of AudioSource components on the
        // object decides which clip each field plays.
        sound01 = AudioSources[0];
        sound01.clip = jumpSE;
        sound02 = AudioSources[1];
        sound02.clip = getSE;
        sound03 = AudioSources[2];
        sound03.clip = openSE;
        sound04 = AudioSources[3];
        sound04.clip = springSE;
        sound05 = AudioSources[4];
        sound05.clip = goalJingle;
        sound06 = AudioSources[5];
        sound06.clip = startJingle;

        //SEボリューム設定
        sound01.volume = GlobalObject.gSEVolume;
        sound02.volume = GlobalObject.gSEVolume;
        sound03.volume = GlobalObject.gSEVolume;
        sound04.volume = GlobalObject.gSEVolume;
        sound05.volume = GlobalObject.gSEVolume;
        sound06.volume = GlobalObject.gSEVolume;

        //Hoshiのゲームオブジェクトになってる底ラインを取得してisTriggerにする
        GameObject[] bottomLineChildOB;
        // Turning every BottomLine collider into a trigger lets the player fall into it, and
        // OnTriggerEnter2D starts the retry sequence.
        bottomLineChildOB = GameObject.FindGameObjectsWithTag("BottomLine");

        if (bottomLineChildOB.Length > 0)
        {
            foreach (GameObject bottomlinechild in bottomLineChildOB)
            {
                bottomlinechild.GetComponent<Collider2D>().isTrigger = true;
            }
        }

        //TRIGGERフラグによるチュートリアル判別
        int FirstFlag = GlobalObject.GetFlag((int)GlobalObject.EFlag.eFlag_Tutorial1);

        //初回起動時はこちらでフラグを立てる
        // A flag saved at 2 (shown, never closed) is set back to 1, so its panel shows again.
        if (FirstFlag == 0 || FirstFlag == 2)
        {
            GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial1, 1);
            FirstFlag = 1;
        }

        // A Tutorial2 flag of 0 becomes pending, that is 1, only on the listed area and stage
        // pairs. For example, area 2 stage 3 on first play sets it to 1, while area 1 stage 1
        // leaves it at 0.
        int StageFirstFlag = GlobalObject.GetFlag((int)GlobalObject.EFlag.eFlag_Tutorial2);

        if (StageFirstFlag == 0 || StageFirstFlag == 2)
        {
            int area = GlobalObject.gSelectedArea;
            int stage = GlobalObject.gSelectedStage;

            if (StageFirstFlag == 2 ||
                (area == 1 && stage == 5) ||
                 (area == 1 && stage == 6) ||
                  (area == 2 && stage == 1) ||
                   (area == 2 && stage == 3) ||
                    (area == 2 && stage == 4) ||
                     (area == 2 && stage == 5) ||
                     (area == 2 && stage == 5))
            {
                GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial2, 1);
                StageFirstFlag = 1;
            }
        }

        int StageFirstHandFlag = GlobalObject.GetFlag((int)GlobalObject.EFlag.eFlag_Tutorial3);
        // Tutorial 3 is offered only in area 8, and only until its flag leaves 0, or again when
        // it was saved at 2.
        if(StageFirstHandFlag == 2 || (StageFirstHandFlag == 0 && GlobalObject.gSelectedArea == 8))
        {
            GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial3, 1);
            StageFirstHandFlag = 1;
        }

        // If any tutorial is pending, the start jingle is held back until UpdateTutorial moves the
        // game to eReady.
        if (FirstFlag == 1 || StageFirstFlag == 1 || StageFirstHandFlag == 1)
        {
            gameState = EGameState.eTutorial;
        }
        else
        {
            sound06.PlayOneShot(sound06.clip);   // SE開始命令
            gameState = EGameState.eReady;
        }
    }

    /// <summary>
    /// Called every frame while in eTutorial and re-reads the three flags each time. Tutorial1
    /// comes first. Tutorial2 and then Tutorial3 are considered only once Tutorial1's flag is 4 or
    /// more, one step per frame. In this method a flag goes from 1 to 2 when its panel is created
    /// and from 3 to 4 afterwards. The game leaves eTutorial only when flag 1 is exactly 4 and the
    /// others are each 0 or 4. Example: flags (1,0,0) create panel 1 and store 2; once flag 1 reads
    /// 3 it becomes 4, and on the following frame the state becomes eReady.
    /// </summary>
    void UpdateTutorial()
    {
        int FirstFlag = GlobalObject.GetFlag((int)GlobalObject.EFlag.eFlag_Tutorial1);
        int StageFirstFlag = GlobalObject.GetFlag((int)GlobalObject.EFlag.eFlag_Tutorial2);
        int StageHandFirstFlag = GlobalObject.GetFlag((int)GlobalObject.EFlag.eFlag_Tutorial3);

        if (FirstFlag == 1)
        {
            RectTransform t1 = Instantiate<RectTransform>(Tutorial1);
            Tutorial1Inst = t1;
            // Passing false keeps the prefab's local layout under the canvas instead of keeping
            // its world position.
            Tutorial1Inst.SetParent(GameUIInst.transform, false);
            Tutorial1Inst.gameObject.SetActive(true);

            // Written immediately so the next frame's call, which re-reads the flag, does not
            // create a second panel.
            GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial1, 2);
        }
        else if (FirstFlag == 3)
        {
            GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial1, 4);
        }
        else if (FirstFlag >= 4)
        {
            if (StageFirstFlag == 1)
            {
                RectTransform t2 = Instantiate<RectTransform>(Tutorial2);
                Tutorial2Inst = t2;
                Tutorial2Inst.SetParent(GameUIInst.transform, false);
                Tutorial2Inst.gameObject.SetActive(true);

                GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial2, 2);
            }
            else if (StageFirstFlag == 3)
            {
                GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial2, 4);
            }
            else if (StageHandFirstFlag == 1)
            {
                RectTransform t3 = Instantiate<RectTransform>(Tutorial3);
                Tutorial3Inst = t3;
                Tutorial3Inst.SetParent(GameUIInst.transform, false);
                Tutorial3Inst.gameObject.SetActive(true);

                GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial3, 2);
            }
            else if (StageHandFirstFlag == 3)
            {
                GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_Tutorial3, 4);
            }

            if(FirstFlag == 4)
            {
                if (StageFirstFlag == 0 || StageFirstFlag == 4)
                {
                    if (StageHandFirstFlag == 0 || StageHandFirstFlag == 4)
                    {
                        sound06.PlayOneShot(sound06.clip);   // SE開始命令
                        gameState = Player.EGameState.eReady;
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is checked only on Android and in the Windows editor. It saves, quits, and skips
        // the rest of the frame.
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.WindowsEditor)
        {
            //入力情報ESCAPEの場合
            if (Input.GetKey(KeyCode.Escape))
            {
                //アプリケーションを終了
                GlobalObject.instance.SaveGameData();
                Application.Quit();
                return;
            }
        }

        // Returning here keeps the jump effect, slider and tap input inactive while a tutorial is
        // running.
        if (gameState == EGameState.eTutorial)
        {
            UpdateTutorial();
            return;
        }

        // The jump particle emission rate is saved in Start and then zeroed; this restores it
        // while airborne, and the else branch zeroes it again once the player is no longer airborne.
        bool airborne = gameState == EGameState.eJumpUp || gameState == EGameState.eHighJumpUp || gameState == EGameState.eJumpDown;
        if (false == JumpEffectIsPlay)
        {
            if (airborne)
            {
                ParticleSystem.EmissionModule emis = jumpEffect.emission;
                emis.rate = jumpEffectEmissionRate;
                JumpEffectIsPlay = true;
            }
        }
        else if (true == JumpEffectIsPlay && !airborne)
        {
            ParticleSystem.EmissionModule emis = jumpEffect.emission;
            ParticleSystem.MinMaxCurve minMax = new ParticleSystem.MinMaxCurve(0);
            emis.rate = minMax;
            JumpEffectIsPlay = false;
        }
        // Area and stage are 1-based. If gStageNum were 6, area 2 stage 3 would give slot 6 + 3 -
        // 1 = 8. The range check keeps an out-of-range selection from indexing StagePassingMark.
        int stageSlot = ((GlobalObject.gSelectedArea - 1) * GlobalObject.gStageNum + GlobalObject.gSelectedStage - 1);
        if (0 <= stageSlot && stageSlot < GlobalObject.gAreaNum * GlobalObject.gStageNum)
        {
            float clearNum = GlobalObject.instance.StagePassingMark[stageSlot];
            // clearNum is a float, so this is float division. For example 3 stars against a mark
            // of 5 gives 0.6.
            HoshiSlider.value = hoshiGetNumber / clearNum;
        }
        if (gameState == EGameState.eKnockBack || gameState == EGameState.eDown || gameState == EGameState.eRetryGame || gameState == EGameState.eReady || ClearFlag)
        {
            return;
        }

        // The timeScale test blocks jumps while paused. GetMouseButtonDown(0) also reports touches
        // on devices where Unity simulates the mouse from touch.
        if (Input.GetMouseButtonDown(0) && Time.timeScale != 0 && IsJumpPermit == true)
        {
            jump();
        }

    }

    /// <summary>
    /// Runs per physics step. The clear countdown, the run velocity top-up, ground probing, jump
    /// phase changes and boost decay happen in that order.
    /// </summary>
    void FixedUpdate()
    {
        if (gameState == EGameState.eTutorial || gameState == EGameState.eRetryGame || gameState == EGameState.eReady|| gameState == EGameState.eKnockBack|| gameState == EGameState.eDown)
        {
            return;
        }


        //状態に合わせて移動
        float speed = moveSpeed + moveSpeedPower;
        if (true == IsSwim)
        {
            // スイムモード時は移動速度が落ちます。
            speed *= swimRate;
        }

        //ゴールを通過し，ジャンプ中であればゴールまで自動で移動する
        if (gameState == EGameState.eStageClear || ClearFlag)
        {
            if ((PauseButtonObj != null) && PauseButtonObj.activeSelf)
            {
                PauseButtonObj.SetActive(false);
            }
            goalCount--;


            if (goalCount == 0)
            {
                // リザルトシーンに遷移する
                SceneManager.LoadScene("Result", LoadSceneMode.Additive);
                GameUIInst.SetActive(false);
            }
        }


        // Velocity is raised only when below the target speed, so faster horizontal motion is left
        // alone. With speed 5, vx 3 becomes 5 * direction, while vx -7 stays as it is. eWait holds
        // still.
        if (Mathf.Abs(rb2D.velocity.x) < speed && gameState != EGameState.eWait)
        {//移動

            if (goalCount >= 0)
            {
                if (true == isOnBeltConveyor)
                {
                    anim.SetFloat("MoveSpeed", 6.0f);
                }
                else
                {
                    anim.SetFloat("MoveSpeed", Mathf.Abs(rb2D.velocity.x));
                }

                if (gameState != EGameState.eWait)
                {
                    rb2D.velocity = new Vector2(speed * direction, rb2D.velocity.y);
                }
            }
        }

        //空中時の落下操作
        if (gameState == EGameState.eMove || gameState == EGameState.eWait)
        {
            // The ray starts at the transform position and reaches 0.3 units down, so the pivot
            // needs to sit close to the character's feet for grounded frames to register a hit.
            RaycastHit2D hit = Physics2D.Raycast(this.transform.position, Vector2.down, 0.3f, groundLayerMask);

            if (hit.collider == null)
            {
                if (FallCount > FALL_COUNT_LIMIT)
                {
                    gameState = EGameState.eJumpDown;
                    anim.SetFloat("JumpSpeed", this.rb2D.velocity.y);
                    anim.SetTrigger("FallJumpTrigger");
                    anim.SetBool("LandingTrigger", false);
                    FallCount = 0;
                }
                FallCount++;
            }
            else
            {
                FallCount = 0;
            }
        }
        //走るアニメーション(ゴール後)
        if (gameState == EGameState.eStageClear)
        {
            // MoveTrigger is re-fired every step on animator layer 3 until that layer is in the
            // walk or swim state, so the run animation plays after the goal.
            AnimatorStateInfo currStateInfo = anim.GetCurrentAnimatorStateInfo(3);
            if (currStateInfo.fullPathHash != Animator.StringToHash("Base Layer.Move.Walk") &&
                currStateInfo.fullPathHash != Animator.StringToHash("Base Layer.Move.Character_Swim"))
            {
                anim.SetTrigger("MoveTrigger");
            }
        }

        //ジャンプ操作
        if (jumpTime > 0)
        {
            jumpTime--;
        }

        //空中時の落下操作
        if (gameState == EGameState.eJumpUp || gameState == EGameState.eHighJumpUp)
        {
            anim.SetFloat("JumpSpeed", this.rb2D.velocity.y);
            if (rb2D.velocity.y < 0)
            {
                gameState = EGameState.eJumpDown;
            }
        }
        if (gameState == EGameState.eJumpDown)
        {
            //着地時の処理
            anim.SetFloat("JumpSpeed", this.rb2D.velocity.y);
            // Reaching the goal in mid-air turns the fall straight into eStageClear, without
            // waiting for a landing.
            if (ClearFlag)
            {
                gameState = EGameState.eStageClear;
            }
        }

        //加速効果
        if (moveSpeedCount > 0)
        {
            moveSpeedCount--;
            moveSpeedPower -= moveSpeedReduce;
            if (moveSpeedPower < 0)
            {
                moveSpeedPower = 0;
            }
        }
    }
    #endregion

    #region private methods
    // ジャンプ処理
    private void jump()
    {
        int width = Screen.width;
        int height = Screen.height;
        Vector3 mPos = Input.mousePosition;

        // Taps in the top-right corner are ignored. Mouse coordinates start bottom-left and the
        // math is integer, so on 1920x1080 that means x >= 1680 and y >= 900.
        if (mPos.x >= width * 7 / 8 && mPos.y >= height * 5 / 6)
        {
            return;
        }
        // eMove and eWait always allow a jump and swimming allows one from any state that reaches
        // here. The jumpTime clause therefore adds only mid-air jumps from eJumpUp and eJumpDown,
        // not from eHighJumpUp.
        if (gameState == EGameState.eMove || gameState == EGameState.eWait || IsSwim == true
            || (jumpTime > 0 && (gameState == EGameState.eMove || gameState == EGameState.eWait || gameState == EGameState.eJumpUp || gameState == EGameState.eJumpDown)))
        {
            if (false == IsSwim)
            {
                if (gameState == EGameState.eMove || gameState == EGameState.eWait)
                {
                    GameObject TempEffect = Instantiate(GroundJumpEffect);
                    TempEffect.transform.position = transform.position;
                }
                else
                {
                    GameObject TempEffect = Instantiate(FloatJumpEffect);
                    TempEffect.transform.position = transform.position;
                }
            }

            if (gameState == EGameState.eMove || gameState == EGameState.eWait)
            {
                anim.SetTrigger("JumpTrigger");
                anim.SetBool("LandingTrigger", false);
            }
            else
            {
                anim.SetTrigger("FloatJumpTrigger");
                anim.SetBool("LandingTrigger", false);
            }
            anim.SetFloat("JumpSpeed", jumpForce);

            // Horizontal velocity is kept. Only the vertical part is replaced, and the state
            // always becomes eJumpUp, even for a mid-air jump.
            gameState = EGameState.eJumpUp;
            rb2D.velocity = new Vector2(rb2D.velocity.x, jumpForce);

            //SE開始命令
            sound01.PlayOneShot(sound01.clip);
        }
    }

    // ジャンプ
    void jumpStop()
    {
        if (rb2D.velocity.y > 0)
        {
            rb2D.velocity = new Vector2(rb2D.velocity.x, 0);
            gameState = EGameState.eJumpDown;
        }
        return;
    }

    // 倒れた時のモーション管理
    IEnumerator WakeUpPlayer()
    {
        // Setting eDown right away, before the first yield, means StartWakeUpPlayer's watcher sees
        // eDown when it starts, and later ground callbacks do not restart the sequence.
        gameState = EGameState.eDown;
        anim.SetTrigger("DownTrigger");
        this.rb2D.velocity = Vector2.zero;
        float wakeUpTime = Time.time;

        // Waits frame by frame until animator layer 3 reaches the damage idle state, giving up
        // after 3 seconds. When the layer is in neither of the two expected damage states, it is
        // forced into JumpEnd so the chain can move on.
        while (anim.GetCurrentAnimatorStateInfo(3).fullPathHash != Animator.StringToHash("Base Layer.Damage.Character_Idle"))
        {
            if (wakeUpTime + 3.0f < Time.time)
            {
                break;
            }
            if (anim.GetCurrentAnimatorStateInfo(3).fullPathHash != Animator.StringToHash("Base Layer.Damage.Character_JumpEnd")
            && anim.GetCurrentAnimatorStateInfo(3).fullPathHash != Animator.StringToHash("Base Layer.Damage.Character_Damage2"))
            {
                anim.Play("Base Layer.Damage.Character_JumpEnd", 3);
                Debug.Log("Force Chenge Damage Motion!");
            }
            yield return 0;
        }

        yield return new WaitForSeconds(0.1f);
        anim.SetTrigger("WakeupTrigger");
        // A retry or clear that began during the wake-up keeps its state. Otherwise the player
        // goes back to running.
        if (gameState != EGameState.eRetryGame && gameState != EGameState.eStageClear)
        {
            gameState = EGameState.eMove;
        }
        // Stopping the watcher here ends the sequence before it could clear the animator bools,
        // since the watcher would only react on a later frame.
        StopCoroutine(WakeUpStopCor);
        yield break;
    }

    void StartWakeUpPlayer()
    {
        WakeUpCor = StartCoroutine(WakeUpPlayer());
        WakeUpStopCor = StartCoroutine(StopWakeUpPlayer());
    }

    IEnumerator StopWakeUpPlayer()
    {
        // Waits while the player is down or knocked back. If the state changes first, for example
        // to eRetryGame, it stops WakeUpPlayer and clears its animator bools.
        while (gameState == EGameState.eDown || gameState == EGameState.eKnockBack)
        {
            yield return 0;
        }
        StopCoroutine(WakeUpCor);
        anim.SetBool("DownTrigger", false);
        anim.SetBool("WakeupTrigger", false);
    }
    #endregion

    #region public methods
    // Hoshiを得たい場合に呼び出すやつ
    public void eatHoshi()
    {
        // 現在の星数に1足して表示
        hoshiGetNumber++;
        // The count is also stored in GlobalObject on every pickup, so a later scene can read the
        // latest total.
        hoshiGetNum.text = hoshiGetNumber.ToString();
        sound02.PlayOneShot(sound02.clip);   // SE開始命令
        GlobalObject.SetHoshiNumber(hoshiGetNumber);
    }

    // Hoshiを失いたい場合に呼び出すやつ
    public void loseHoshi()
    {
        // 現在持ってる星が0以上なら1減らして表示
        if (hoshiGetNumber == 0)
        {
            return;
        }
        hoshiGetNumber--;
        hoshiGetNum.text = hoshiGetNumber.ToString();
        sound02.PlayOneShot(sound02.clip);   // SE開始命令
        GameObject effect = Instantiate(hoshiLoseEffect);
        effect.transform.position = transform.position + new Vector3(0, 0.5f, 0);
        Rigidbody2D rb = effect.GetComponent<Rigidbody2D>();
        // The lost star is thrown backwards and upward. When facing right the velocity is (-2.89,
        // 9.33).
        rb.velocity = new Vector2(2.89f * -direction, 9.33f);
        rb.angularVelocity = 60.0f;
    }

    // ばね付きの板用ジャンプ
    public void springJump(float force)
    {
        anim.SetTrigger("JumpTrigger");
        anim.SetBool("LandingTrigger", false);
        // Works from any state and keeps horizontal velocity. eHighJumpUp differs from eJumpUp in
        // that jump's star-granted mid-air jump does not accept it.
        gameState = EGameState.eHighJumpUp;
        rb2D.velocity = new Vector2(rb2D.velocity.x, force);
        sound04.PlayOneShot(sound04.clip);   // SE開始命令
    }

    // おじゃまアイテム等をぶつけた場合に使う
    public void forceReflection(float force)
    {
        float x = rb2D.velocity.x;
        float y = rb2D.velocity.y;

        // Each axis is pushed to a size of at least 3 with its sign kept, and 0 counts as
        // positive. The vector is then reversed and scaled by force.
        if (Mathf.Abs(x) < 3)
        {
            if (x < 0)
                x = -3;
            else
                x = 3;
        }
        if (Mathf.Abs(y) < 3)
        {
            if (y < 0)
                y = -3;
            else
                y = 3;
        }

        anim.SetTrigger("JumpTrigger");
        anim.SetBool("LandingTrigger", false);
        gameState = EGameState.eJumpUp;

        Vector2 newVel = new Vector2(x * -force, y * -force);

        // 横方向に強く飛ばされないように補正
        if (Vector2.Angle(newVel, Vector2.up) > 45.0f)
        {
            // 真上から45度斜め方向の断面が円柱側面部分
            if (newVel.x > 0)
            {
                newVel = new Vector2(0.7071f, 0.7071f) * newVel.magnitude;
            }
            else
            {
                newVel = new Vector2(-0.7071f, 0.7071f) * newVel.magnitude;
            }
        }

        rb2D.velocity = newVel;
        sound04.PlayOneShot(sound04.clip);   // SE開始命令
    }

    // 移動スピードアップするやつ
    public void forceAccelator(float spd, int cnt)
    {
        // A new boost replaces any running one instead of adding to it.
        moveSpeedPower = spd;    // 　spd:速度分，cnt:効果時間(フレーム数
        moveSpeedCount = cnt;
        moveSpeedReduce = spd / cnt;
    }

    // 移動制御開始命令
    public void attach()
    {
        // In eWait, FixedUpdate no longer tops up horizontal speed, so zeroing x here holds the
        // player in place. Fall detection still runs.
        anim.SetTrigger("IdleTrigger");
        gameState = EGameState.eWait;
        rb2D.velocity = new Vector2(0, rb2D.velocity.y);
    }

    // 移動制御終了命令
    public void off()
    {
        // Only a player held by attach is released. Other states are left alone.
        if (gameState == EGameState.eWait)
        {
            gameState = EGameState.eMove;
            anim.SetTrigger("MoveTrigger");
        }
    }
    #endregion

    #region CollisionMethods
    void OnCollisionEnter2D(Collision2D col)
    {
        if (gameState == EGameState.eRetryGame || ClearFlag)
        {
            return;
        }

        // The goal collider becomes a trigger so the player runs through it. The return skips
        // ground handling for this contact.
        if (col.gameObject.CompareTag("GoalPoint"))
        {
            ClearFlag = true;
            col.collider.isTrigger = true;
            gameState = EGameState.eStageClear;
            SoundManager.instance.StopBGM();
            sound05.PlayOneShot(sound05.clip);   // SE開始命令
            // 星数格納(GlobalObject.csに格納して次シーンに移動)
            GlobalObject.SetHoshiNumber(hoshiGetNumber);
            // プレイ回数カウント
            GlobalObject.gPlayingTimes++;

            // クリア処理
            StageClear();
            return;
        }
        CollisionGround(col);



        // LoopPointかどうかを判定
        if (col.gameObject.CompareTag("LoopPoint"))
        {
            // The player is shifted back by the loop point's x. A player at x 105 touching a loop
            // point at 100 ends up at x 5.
            Vector3 pos = this.transform.position;
            pos.x -= col.gameObject.transform.position.x;
            this.transform.position = pos;
        }

        if (col.gameObject.CompareTag("TreasureBox"))
        {
            sound03.PlayOneShot(sound03.clip);   // SE開始命令
        }

    }

    /// <summary>
    /// Stay callbacks feed the stuck check, which has to see the same position over many steps of
    /// continuous contact.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        CollisionGround(col);
    }

    // 地面にぶつかった時の処理
    private void CollisionGround(Collision2D col)
    {

        // Contact points are measured from a point 0.69 units above the transform. The landing
        // test compares their direction with straight down.
        if (col.gameObject.CompareTag("Ground"))
        {
            Vector2[] hitPoss = new Vector2[col.contacts.Length];
            int i = 0;

            foreach (ContactPoint2D contact in col.contacts)
            {
                hitPoss[i] = contact.point - ((Vector2)transform.position + new Vector2(0, 0.69f));
                i++;
            }



            //着地時の判定
            if (gameState == EGameState.eJumpDown)
            {
                foreach (Vector2 hitPos in hitPoss)
                {
                    // A contact counts as floor when it lies within 70 degrees of straight down. A
                    // contact at offset (0.3, -0.69) is about 23 degrees and lands. One level with
                    // the reference point is 90 degrees and does not.
                    float angle = Vector2.Angle(hitPos, Vector2.down);
                    if (angle < 70.0f)
                    {
                        anim.SetTrigger("LandingTrigger");
                        gameState = EGameState.eMove;
                        break;
                    }
                }
            }
            else if (gameState == EGameState.eKnockBack)
            {
                // The first ground touch after the knockback delay starts the wake-up, and
                // WakeUpPlayer's switch to eDown stops later callbacks from starting it again.
                if (knockBackTime + KNOCKBACK_INTERVAL < Time.time)
                {
                    //アニメーション戻し
                    StartWakeUpPlayer();

                }
            }

            // 立ち往生判定
            if (gameState == EGameState.eJumpDown || gameState == EGameState.eJumpUp || gameState == EGameState.eMove)
            {
                // Exact float equality is used, so any movement at all counts as moving. The
                // counter goes down per callback, not per second, so contact with several ground
                // objects in one step lowers it more than once.
                if (oldPos.x == this.transform.position.x)
                {
                    if (oldPos.y == this.transform.position.y)
                    {
                        if (!ClearFlag && gameState != EGameState.eKnockBack)
                        {
                            foreach (Vector2 hitPos in hitPoss)
                            {
                                if (knockBackCount <= 0)
                                {
                                    // のけぞり状態に移行
                                    gameState = EGameState.eKnockBack;
                                    knockBackCount = stumbleCount;
                                    knockBackTime = Time.time;
                                    // 仰け反りパラメータ
                                    float spd = moveSpeed + moveSpeedPower;
                                    float stumbleRate = IsSwim ? 0.25f : 1.0f;
                                    rb2D.velocity = new Vector2(spd * stumblePowerX * stumbleRate * -direction, Mathf.Abs(spd) * stumbleRate * stumblePowerY);
                                    //アニメーション変更
                                    anim.SetTrigger("DamageTrigger");

                                    loseHoshi();

                                    Debug.Log("EXKnockBack!!　" + Time.time);
                                    break;
                                }
                            }
                            // 移動処理用カウンタ
                            knockBackCount--;
                            // The return skips the reset below, which is what lets the counter
                            // keep falling while the player stays stuck.
                            return;
                        }
                    }
                }

                // 移動した際に初期化
                oldPos = this.transform.position;
                knockBackCount = knockBackCountMax;
            }
        }
    }

    // リトライエフェクト
    public IEnumerator RetryEffect()
    {
        // The body's own collider becomes a trigger so the player falls through everything until
        // it leaves the camera view.
        myCCol.isTrigger = true;
        // カメラ枠外まで移動したらエフェクトを表示して1秒後にシーン移動
        while (!isOutOfCamera())
        {
            yield return (0);
        }

        GameObject fallEffect = Resources.Load("Prefabs/fallEffect", typeof(GameObject)) as GameObject;
        GameObject fallEffectInst = Instantiate(fallEffect);
        fallEffectInst.transform.position = this.transform.position;
        // WaitForSeconds uses scaled time, so a paused game also pauses this delay.
        yield return new WaitForSeconds(1f);

        rb2D.Sleep();
        // Retry is loaded additively, on top of this scene. The body is put to sleep first so it
        // stops moving underneath.
        SceneManager.LoadScene("Retry", LoadSceneMode.Additive);

        yield break;
    }
    bool isOutOfCamera()
    {
        Vector3 p = MainCamera.WorldToViewportPoint(transform.position);
        p.z = transform.position.z;
        // A position exactly on the viewport edge already counts as outside.
        if (p.x <= 0 || p.x >= 1 || p.y <= 0 || p.y >= 1)
        {
            return true;
        }

        return false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The tag checks below are not exclusive. One trigger call can run more than one branch.
        if (gameState == EGameState.eRetryGame || ClearFlag)
        {
            return;
        }

        //底ラインに接触でretry
        if (col.gameObject.CompareTag("BottomLine"))
        {
            gameState = EGameState.eRetryGame;
            // The coroutine is started by its name string, so renaming RetryEffect would make this
            // call find nothing.
            StartCoroutine("RetryEffect");
        }

        //ネコの額に星の当たり判定
        if (col.gameObject.CompareTag("Hoshi"))
        {
            // Opens a 15-step window for one mid-air jump.
            jumpTime = 15;
            eatHoshi();
        }

        // 刺激する床に当たった時の処理
        if (col.gameObject.CompareTag("Stumble"))
        {
            // のけぞり状態に移行
            gameState = EGameState.eKnockBack;
            knockBackCount = stumbleCount;
            knockBackTime = Time.time;
            // 仰け反りパラメータ
            float spd = moveSpeed + moveSpeedPower;
            // Swimming scales this knockback by 0.65, while the stuck knockback in CollisionGround
            // uses 0.25.
            float stumbleRate = IsSwim ? 0.65f : 1.0f;
            rb2D.velocity = new Vector2(spd * stumblePowerX * stumbleRate * -direction, Mathf.Abs(spd) * stumbleRate * stumblePowerY);
            //アニメーション変更
            anim.SetTrigger("DamageTrigger");
            // Clears the jump animator parameters so the damage animation is not overridden by a
            // pending jump.
            anim.SetBool("JumpTrigger", false);
            anim.SetBool("FallJumpTrigger", false);
            anim.SetBool("FloatJumpTrigger", false);
            loseHoshi();
        }

        float moveSpd = moveSpeed + moveSpeedPower;
        // 移動方向を更新
        if (true == IsSwim)
        {
            // スイムモード時は移動速度が落ちます。
            moveSpd *= swimRate;
        }
        if (col.gameObject.CompareTag("SignBoardL"))
        {
            direction = -1;

            rb2D.velocity = new Vector2(moveSpd * direction, rb2D.velocity.y);
            // The X scale is set to exactly -1 or 1, so any other X scale on this object is
            // replaced.
            this.transform.localScale = new Vector3(-1, this.transform.localScale.y, this.transform.localScale.z);
        }
        if (col.gameObject.CompareTag("SignBoardR"))
        {
            direction = 1;

            rb2D.velocity = new Vector2(moveSpd * direction, rb2D.velocity.y);
            this.transform.localScale = new Vector3(1, this.transform.localScale.y, this.transform.localScale.z);
        }
    }

    // ステータスの情報取得
    public EGameState getStatus()
    {
        return gameState;
    }

    // ステータスの情報設定（無駄なやりかた）
    public void changeStatus(EGameState st)
    {
        // MoveTrigger fires only for eReady to eMove. Every other change just writes the state.
        if (gameState == EGameState.eReady && st == EGameState.eMove)
        {
            anim.SetTrigger("MoveTrigger");
        }
        gameState = st;
    }
    #endregion

    #region Pause
    //ポーズ機能
    public void OnClickPauseButton()
    {
        // Pause state is read from timeScale itself, so anything else that sets timeScale to 0
        // also makes this button act as resume.
        if (Time.timeScale == 0)
        {
            //効果音を鳴らす
            SoundManager.instance.PlaySE((int)SoundManager.ESEID.SE_007);
            //スローモーション解除
            Time.timeScale = 1.0f;
            //ウィンドウを閉じる
            PauseWindow.SetActive(false);

            // The button is looked up by name again each time.
            Button[] ButtonObjects = GameUIInst.GetComponentsInChildren<Button>();
            foreach (Button sg in ButtonObjects)
            {
                if (sg.name == "PauseButton")
                {
                    sg.image.sprite = PauseButtonIcon;
                }
            }
        }
        else
        {
            //効果音を鳴らす
            SoundManager.instance.PlaySE((int)SoundManager.ESEID.SE_008);
            //画面を止める
            Time.timeScale = 0.0f;
            //ポーズボタンをプレイボタンの画像に差し替え
            Button[] ButtonObjects = GameUIInst.GetComponentsInChildren<Button>();
            foreach (Button sg in ButtonObjects)
            {
                if (sg.name == "PauseButton")
                {
                    sg.image.sprite = PlayButtonIcon;
                }
            }
            //ウィンドウを出す
            PauseWindow.SetActive(true);
        }
    }

    public void OnClickForceStageClear()
    {
        ClearFlag = true;
        gameState = EGameState.eStageClear;
        SoundManager.instance.StopBGM();
        sound05.PlayOneShot(sound05.clip);   // SE開始命令

        int stageSlot = ((GlobalObject.gSelectedArea - 1) * GlobalObject.gStageNum + GlobalObject.gSelectedStage - 1);
        // The current stage's passing mark becomes the star count, so StageClear records this run
        // as a full clear.
        hoshiGetNumber = GlobalObject.instance.StagePassingMark[stageSlot];
        // 星数格納(GlobalObject.csに格納して次シーンに移動)
        GlobalObject.SetHoshiNumber(hoshiGetNumber);

        // プレイ回数カウント
        GlobalObject.gPlayingTimes++;

        // クリア処理
        StageClear();
    }

    public void OnClickForceStageNormalClear()
    {
        ClearFlag = true;
        gameState = EGameState.eStageClear;
        SoundManager.instance.StopBGM();
        sound05.PlayOneShot(sound05.clip);   // SE開始命令

            // A normal forced clear keeps the stars collected but counts at least 1, so StageClear
            // rates the run as at least a partial clear.
            if(hoshiGetNumber <= 0)
            {
            hoshiGetNumber = 1;
            }

        // 星数格納(GlobalObject.csに格納して次シーンに移動)
        GlobalObject.SetHoshiNumber(hoshiGetNumber);

        // プレイ回数カウント
        GlobalObject.gPlayingTimes++;

        // クリア処理
        StageClear();
    }

    //ステージクリア
    private void StageClear()
    {
        // 現在プレイしてるエリアとステージ
        int area = GlobalObject.gSelectedArea;
        int stage = GlobalObject.gSelectedStage;

        // Clear ranks are 0 for no stars, 1 for some stars below the passing mark, and 2 for at or
        // above it.
        int baseStagePassingNum = 0;
        int currStagePassingNum = 0;
        int baseClearNum = 0;
        int currClearNum = 0;
        int newClearNum = 0;

        // 現在プレイしてるエリアでクリアしたステージ数とクリアラインの初期化用変数
        int areaPlayStage = 0;
        int allCompleteStage = 0;

        // 現ゲーム進行中のエリア、ステージで星いくつ取れているか、取る必要があるかで進行状況の集計
        for (int i = 0; i < GlobalObject.gStageNum; i++)
        {
            // クリアした星数
            currClearNum = GlobalObject.GetScore(area - 1, i);
            // ステージに必要な星数
            currStagePassingNum = GlobalObject.instance.StagePassingMark[(area - 1) * GlobalObject.gStageNum + i];

            // Scores are read before SetScore below, so areaPlayStage counts only stages with
            // stars saved from earlier runs.
            if (currClearNum > 0)
            {
                areaPlayStage++;
            }

            if (currClearNum >= currStagePassingNum)
            {
                allCompleteStage++;
            }
        }

        // 現ゲーム進行中のエリア、ステージで星いくつ取れているか、取る必要があるかで進行状況
        currClearNum = GlobalObject.GetScore(area - 1, stage - 1);
        currStagePassingNum = GlobalObject.instance.StagePassingMark[(area - 1) * GlobalObject.gStageNum + stage - 1];

        // クリアしたステージ数がエリアステージ数と一致していたら種類出現フラグ更新
        if (areaPlayStage == GlobalObject.gStageNum)
        {
            GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_AreaCRFlag, 1);

            int flagAfterClear = GlobalObject.GetAfterClearFlag(area - 1, stage - 1);
            // The after-clear flag goes to 2 when this run meets the mark. It goes to 1 only when
            // the run got stars and the flag was below 2, so it is never lowered.
            if (hoshiGetNumber >= currStagePassingNum)
            {
                GlobalObject.SetAfterClearFlag(area - 1, stage - 1, 2);
            }
            else if (flagAfterClear < 2 && hoshiGetNumber > 0)
            {
                GlobalObject.SetAfterClearFlag(area - 1, stage - 1, 1);
            }
        }
        else
        {
            GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_AreaCRFlag, 0);
        }

        // 現ゲーム進行中のエリア、ステージで最新のクリア結果把握
        if (currClearNum == 0)
        {
            baseClearNum = 0;
        }
        else if (currClearNum < currStagePassingNum)
        {
            baseClearNum = 1;
        }
        else
        {
            baseClearNum = 2;
        }

        // 今回獲得した星の数で最新のクリア結果を再確認 
        // （クリアランクで星の数が規定数に満たないと管理が面倒なことになる）
        if (hoshiGetNumber == 0)
        {
            newClearNum = 0;
        }
        else if (hoshiGetNumber < currStagePassingNum)
        {
            newClearNum = 1;
        }
        else
        {
            newClearNum = 2;
        }

        // 保存してある星の数より、今回の星の数の方が多ければ上書き処理
        if (currClearNum < hoshiGetNumber)
        {
            // The saved score only goes up. A worse run leaves it unchanged.
            GlobalObject.SetScore(area - 1, stage - 1, hoshiGetNumber);
        }

        GlobalObject.gResultTitle = string.Format(SystemText.instance.GetText(SystemText.ID.TEXT_066), area, GlobalObject.gResultStageName, stage);

        // クリア評価が上がった場合のみフラグを立てる
        if (baseClearNum < newClearNum)
        {
            // This recount runs after SetScore, so it includes this run's new score.
            baseStagePassingNum = 0;
            // 現ゲーム進行中のエリアクリアステージ把握
            for (int i = 0; i < GlobalObject.gStageNum; i++)
            {
                // クリアした星数
                currClearNum = GlobalObject.GetScore(area - 1, i);
                // ステージに必要な星数
                currStagePassingNum = GlobalObject.instance.StagePassingMark[(area - 1) * GlobalObject.gStageNum + i];

                if (currClearNum >= currStagePassingNum)
                {
                    baseStagePassingNum++;
                }
            }

            // 全クリしていた場合は一発目、３個持っていなくてもクリアしている状況出ないことを保障
            if (baseStagePassingNum == GlobalObject.gStageNum)
            {
                GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_FirstStageClear, 1);
            }
            // 現エリアで規定の星数を持っていない状態かを確認
            else
            {
                // Packs the change into one number. Area 3, stage 2, going from rank 1 to rank 2
                // gives 3000 + 200 + 10 + 2 = 3212.
                GlobalObject.SetFlag((int)GlobalObject.EFlag.eFlag_StarSettlementFlag, (area * 1000 + stage * 100 + baseClearNum * 10 + newClearNum));
            }
        }
    }

    public void OnClickPauseWindowButton(int n)
    {
        //効果音を鳴らす
        SoundManager.instance.PlaySE((int)SoundManager.ESEID.SE_007);

        //ウィンドウを閉じる
        PauseWindow.SetActive(false);

        if (n == 0)
        {
            //スローモーション解除
            Time.timeScale = 1.0f;
            //ポーズボタンをポーズボタンの画像に差し替え
            Button[] ButtonObjects = GameUIInst.GetComponentsInChildren<Button>();
            foreach (Button sg in ButtonObjects)
            {
                if (sg.name == "PauseButton")
                {
                    sg.image.sprite = PauseButtonIcon;
                }
            }
        }
        //リトライボタン押したとき
        else if (n == 1)
        {
            // GainStamina(0) serves as a check here. Retry goes ahead only when it returns a
            // positive value.
            if (0 < GlobalObject.GainStamina(0))
            {
                //スローモーションを解除
                Time.timeScale = 1.0f;
                //ステージ再読み込み
                SoundManager.instance.StopBGM();

                // Stamina is spent only when no item-bought star bonus was used. With a bonus, the
                // bonus carries into the reloaded stage and no stamina is spent.
                if (GlobalObject.GetHoshiBonusByItem() == 0)
                {
                    // ステージに持ち込んだ回数が０なら消費せずに持ち越し不可
                    GlobalObject.gHoshiGetBonusByItem = 0;
                    // スタミナ消費管理に変更
                    GlobalObject.GainStamina(-1);

                    GlobalObject.instance.SaveGameData();
                }
                else
                {
                    // ステージで持ち込んだ分持ち越し可能
                    GlobalObject.gHoshiGetBonusByItem = GlobalObject.GetHoshiBonusByItem();
                }
                // 持ち込み回数を初期化
                GlobalObject.SetHoshiBonus(0);

                //ステージ再読み込み
                if (GlobalObject.gStageName == null)
                {
                    // Single-mode loading replaces this scene. "Game" is the fallback when no
                    // stage scene name is set.
                    SceneManager.LoadScene("Game");
                }
                else
                {
                    SceneManager.LoadScene(GlobalObject.gStageName);
                }
            }
            else
            {
                // スタミナが足りなかった場合の処理(動画をみるかゲームを終了するかの選択を表示)
                SetStaminaOutWindow();
            }
        }
        //ゲーム終了ボタン押したとき
        else if (n == 2)
        {
            //スローモーションを解除
            Time.timeScale = 1.0f;
            GlobalObject.SetHoshiBonus(0);
            GlobalObject.gGameScene = MenuControl.EMenuMode.eMenuModeStageSelect;
            // Restores normal time before leaving, because timeScale carries over into the Menu
            // scene.
            SceneManager.LoadScene("Menu");
        }
    }
    /// <summary>
    /// Builds a new window each time it is called. Buttons get indexes in hierarchy order, and
    /// OnClickStaminaOut treats index 0 as the ad option.
    /// </summary>
    public void SetStaminaOutWindow()
    {
        // コモンウィンドウを追加
        RectTransform t = Instantiate<RectTransform>(GlobalObject.instance.StaminaOutWindow);
        StaminaOutWindowInst = t;
        StaminaOutWindowInst.SetParent(CanvasRoot, false);

        StaminaOutWindowButton = StaminaOutWindowInst.GetComponentsInChildren<Button>();
        int count = 0;
        foreach (var b in StaminaOutWindowButton)
        {
            int number = count;
            b.onClick.AddListener(() => OnClickStaminaOut(number));
            count++;
        }

    }

    /// <summary>
    /// Every index closes the window and brings back the pause window. Only index 0 goes on to the
    /// rewarded ad.
    /// </summary>
    public void OnClickStaminaOut(int n)
    {
        SoundManager.instance.PlaySE((int)SoundManager.ESEID.SE_007);

        // ボタンの登録をはずす
        foreach (Button b in StaminaOutWindowButton)
        {
            b.onClick.RemoveAllListeners();
        }

        // オブジェクトを消す
        Destroy(StaminaOutWindowInst.gameObject);

        PauseWindow.SetActive(true);

        if (n == 0)
        {
            //報酬をもらえるかどうか
            GlobalObject.instance.SetRewardAfter(() =>
            {
                // 動画を見たらスタミナを回復して保存
                GlobalObject.GainStamina(GlobalObject.instance.RewardedAdStamina);
                GlobalObject.instance.SaveGameData();

            }, () =>
            {
                RewardErrorWarning();
            }
            );

            GlobalObject.instance.ShowRewardedAd();
        }
    }

    /// <summary>
    /// Hides the pause window and shows a common window with message TEXT_010 on its CommonMesText
    /// label. Its first button is wired to close it.
    /// </summary>
    public void RewardErrorWarning()
    {
        PauseWindow.SetActive(false);

        // コモンウィンドウを追加
        RectTransform t = Instantiate<RectTransform>(GlobalObject.instance.CommonWindow);
        CommonWindowInst = t;
        CommonWindowInst.SetParent(CanvasRoot, false);

        // テキスト差し替え
        Text[] TextItems = CommonWindowInst.GetComponentsInChildren<Text>();
        foreach (Text txt in TextItems)
        {
            if (txt.name == "CommonMesText")
            {
                txt.text = SystemText.instance.GetText(SystemText.ID.TEXT_010);
            }
        }

        // 不具合表示用
        CommonWindowButton = CommonWindowInst.GetComponentInChildren<Button>();
        CommonWindowButton.onClick.AddListener(() => OnClickCloseCommonWindowRewardError());
    }

    /// <summary>
    /// Closing the error window brings back the stamina-out choice instead of the pause window, so
    /// the player can try the ad again or pick another option.
    /// </summary>
    public void OnClickCloseCommonWindowRewardError()
    {
        //効果音を鳴らす
        SoundManager.instance.PlaySE((int)SoundManager.ESEID.SE_007);

        // ボタンの登録をはずす
        CommonWindowButton.onClick.RemoveAllListeners();

        // オブジェクトを消す
        Destroy(CommonWindowInst.gameObject);
        SetStaminaOutWindow();
    }

    #endregion
}
