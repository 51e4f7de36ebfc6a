/*
 * Moves the camera to follow the player each frame, leading ahead in the facing direction, and
 * places up to nine optional parallax layers, a view, a mask and a looping ground strip relative
 * to it. Start caches transforms and each layer's starting X. Update reads the player's state and
 * position, places the camera, then derives every layer's position from the camera and from the
 * player's horizontal movement since the previous frame, which is kept in playerOldX at the end of
 * Update. In the stage-clear state the camera instead eases vertically toward a goal object, and
 * the layers are computed from the player's position saved when that state began.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public bool LimitCamera = false;
	public float LimitCameraY = 0;

	GameObject playerObj;
	Player player;
	Transform playerTrans;

	public GameObject view;
	Transform viewTrans;
	public GameObject mask;
	Transform maskTrans;

	public GameObject L1View;
	/// <summary>
	/// Wrap period for layer 1's horizontal offset: 8 * 2.56 = 20.48 world units. Every layer keeps
	/// its XDX value within about one Distance of zero by adding or subtracting this amount.
	/// </summary>
	public float L1ViewDistance = (8 * 2.56f);
	Transform L1ViewTrans;
	/// <summary>
	/// L1ViewX is the layer's X captured at Start; L1ViewDX accumulates how far the layer has
	/// fallen behind the player.
	/// </summary>
	float L1ViewX;
	float L1ViewDX;
	/// <summary>
	/// Fraction of the player's horizontal movement the layer lags by. With 1/32, a 3.2-unit step
	/// adds 0.1 to L1ViewDX, so the layer moves 3.1 units. RateY sets how far the layer sits below
	/// the camera per unit of player height.
	/// </summary>
	public float L1ViewRateX = (1.0f / 32);
	public float L1ViewRateY = (1.0f / 32);
	
	public GameObject L2View;
	public float L2ViewDistance = (8 * 2.56f);
	Transform L2ViewTrans;
	float L2ViewX;
	float L2ViewDX;
	public float L2ViewRateX = 0.04125f;
	public float L2ViewRateY = 0.04125f;

	public GameObject L3View;
	public float L3ViewDistance = (8 * 2.56f);
	Transform L3ViewTrans;
	float L3ViewX;
	float L3ViewDX;
	public float L3ViewRateX = (1.0f / 8);
	public float L3ViewRateY = (1.0f / 8);

	public GameObject L4View;
	public float L4ViewDistance = (8 * 2.56f);
	Transform L4ViewTrans;
	float L4ViewX;
	float L4ViewDX;
	public float L4ViewRateX = (2.0f / 8);
	public float L4ViewRateY = (2.0f / 8);

	public GameObject L5View;
	public float L5ViewDistance = (8 * 2.56f);
	Transform L5ViewTrans;
	float L5ViewX;
	float L5ViewDX;
	public float L5ViewRateX = (2.0f / 8);
	public float L5ViewRateY = (2.0f / 8);

	public GameObject L6View;
	public float L6ViewDistance = (8 * 2.56f);
	Transform L6ViewTrans;
	float L6ViewX;
	float L6ViewDX;
	public float L6ViewRateX = (2.0f / 8);
	public float L6ViewRateY = (2.0f / 8);

	public GameObject L7View;
	public float L7ViewDistance = (8 * 2.56f);
	Transform L7ViewTrans;
	float L7ViewX;
	float L7ViewDX;
	public float L7ViewRateX = (2.0f / 8);
	public float L7ViewRateY = (2.0f / 8);

	public GameObject L8View;
	public float L8ViewDistance = (8 * 2.56f);
	Transform L8ViewTrans;
	float L8ViewX;
	float L8ViewDX;
	public float L8ViewRateX = (2.0f / 8);
	public float L8ViewRateY = (2.0f / 8);

	public GameObject L9View;
	public float L9ViewDistance = (8 * 2.56f);
	Transform L9ViewTrans;
	float L9ViewX;
	float L9ViewDX;
	public float L9ViewRateX = (2.0f / 8);
	public float L9ViewRateY = (2.0f / 8);

	public GameObject ground;
	Transform groundTrans;
	float groundX;
	float groundDX;
	/// <summary>
	/// Wrap period for the ground, whose offset grows at a rate of 1, that is, with the player's
	/// full movement.
	/// </summary>
	const float mapWidth = 17.94f;

	Transform cameraTrans;
	public GameObject loopPoint = null;
	float playerOldX;
	/// <summary>
	/// Camera lead along X, stepped toward +5 or -5 by the facing direction.
	/// </summary>
	float focusX;

	[SerializeField]
	private GameObject GoalPoint;
	private float GOAL_ACCELE = 0.5f;
	private Vector3 moveVec = Vector3.zero;
	/// <summary>
	/// Per-frame displacement along moveVec during the stage-clear move; raised or lowered by
	/// GOAL_ACCELE per second.
	/// </summary>
	private float goalSpeed;
	private float goalDistance;         // ゴールポイントからカメラへの最初の距離
	/// <summary>
	/// isStageClear marks that the goal move has been set up; once isStageClearMoveEnd is set,
	/// every later Update returns before touching the camera or the layers.
	/// </summary>
	private bool isStageClear = false;
	private Vector2 goalPlayerPos = Vector2.zero;
	private bool isStageClearMoveEnd = false;

	void Start () {
		playerObj = GameObject.FindGameObjectWithTag("Player");
		// The player must be tagged Player and carry a Player component; the lookup runs only in
		// Start.
		playerTrans = playerObj.GetComponent<Transform>();
		player = playerObj.GetComponent<Player>();

		viewTrans = view.GetComponent<Transform>();
        // mask and each LnView are optional and checked before use, while view and ground are read
        // here without a check.
        if (mask) {
            maskTrans = mask.GetComponent<Transform>();
        }

        if (L1View) {
			L1ViewTrans = L1View.GetComponent<Transform>();
			L1ViewX = L1ViewTrans.position.x;
			L1ViewDX = 0;
		}

		if (L2View) {
			L2ViewTrans = L2View.GetComponent<Transform>();
			L2ViewX = L2ViewTrans.position.x;
			L2ViewDX = 0;
		}

		if (L3View) {
			L3ViewTrans = L3View.GetComponent<Transform>();
			L3ViewX = L3ViewTrans.position.x;
			L3ViewDX = 0;
		}

		if (L4View) {
			L4ViewTrans = L4View.GetComponent<Transform>();
			L4ViewX = L4ViewTrans.position.x;
			L4ViewDX = 0;
		}

		if (L5View) {
			L5ViewTrans = L5View.GetComponent<Transform>();
			L5ViewX = L5ViewTrans.position.x;
			L5ViewDX = 0;
		}

		if (L6View) {
			L6ViewTrans = L6View.GetComponent<Transform>();
			L6ViewX = L6ViewTrans.position.x;
			L6ViewDX = 0;
		}

		if (L7View) {
			L7ViewTrans = L7View.GetComponent<Transform>();
			L7ViewX = L7ViewTrans.position.x;
			L7ViewDX = 0;
		}

		if (L8View) {
			L8ViewTrans = L8View.GetComponent<Transform>();
			L8ViewX = L8ViewTrans.position.x;
			L8ViewDX = 0;
		}

		if (L9View) {
			L9ViewTrans = L9View.GetComponent<Transform>();
			L9ViewX = L9ViewTrans.position.x;
			L9ViewDX = 0;
		}

		groundTrans = ground.GetComponent<Transform>();
		groundX = groundTrans.position.x;
		groundDX = 0;


		playerOldX = playerTrans.position.x;
		// The lead starts at 5 times the player's direction, so a direction of 1 or -1 begins
		// fully ahead instead of easing in.
		focusX = 5.0f * playerObj.GetComponent<Player>().direction;

		// The goal is found by tag, replacing whatever was assigned to the serialized field.
		GoalPoint = GameObject.FindWithTag("GoalPoint");
	}
	
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Debug.Break();

		}

		float direction = player.direction;
		float playerX = playerTrans.position.x;
		float playerY = playerTrans.position.y;
		// Horizontal movement since the previous frame. Below, only movement in the facing
		// direction is added to the layer offsets.
		float moveX = playerX - playerOldX;

		if (player.getStatus() == Player.EGameState.eStageClear) {
			// ゴールに到着
			if (isStageClearMoveEnd)
				return;

			if (!isStageClear) {
				// Only the vertical gap to the goal is kept, so the goal move never changes the
				// camera's X or Z.
				moveVec = GoalPoint.transform.position - transform.position;
				moveVec = new Vector3(0, moveVec.y, 0);
				// 戻りの加速度を計算するために距離を保存しておく
				goalDistance = moveVec.magnitude;
				moveVec.Normalize();
				// プレイヤーの現在座標を保存しておく
				goalPlayerPos = player.transform.position;

				// ####   加速移動開始
				isStageClear = true;

				// あまりに近い場合は加速移動せずに終了する
				if (goalDistance < 2f) {
					// Ending here skips the move and all layer updates on this frame and every
					// later one, because the check above returns first.
					isStageClearMoveEnd = true;
					return;
				}
			}

			// カメラを移動させる
			float deltaY = Mathf.Abs(GoalPoint.transform.position.y - transform.position.y);

			// Speed rises while more than half the initial vertical gap remains and falls after
			// it. The position advances by goalSpeed each frame; only the change in speed is
			// scaled by deltaTime.
			if (deltaY > goalDistance / 2f) {
				//目標値に近くなるまで加速
				goalSpeed += GOAL_ACCELE * Time.deltaTime;
				transform.position += moveVec * goalSpeed;
			} else {
				//目標値に近くなったら減速
				goalSpeed -= GOAL_ACCELE * Time.deltaTime;
				transform.position += moveVec * goalSpeed;
			}

			// The move ends when the speed drops below zero or the camera is within 0.05 units of
			// the goal height. The step already taken this frame still applies.
			if (goalSpeed < 0f || deltaY < 0.05f)
				isStageClearMoveEnd = true;

			// 以降で再計算されないように値を固定化する
			direction = player.direction;
			// After the first stage-clear frame, playerOldX equals goalPlayerPos.x, so moveX is 0
			// and the layers stop drifting.
			playerX = goalPlayerPos.x;
			playerY = goalPlayerPos.y;
			moveX = playerX - playerOldX;
		} else if (player.getStatus() == Player.EGameState.eRetryGame) {
			// Returns before playerOldX is updated, so any horizontal move made during retry shows
			// up as a single moveX on the first frame after it.
			return;
		} else {

			// The lead changes by 0.25 per frame, so swinging from +5 to -5 takes 40 frames. A
			// direction of 0 counts as facing left.
			if (direction > 0) {
				if (focusX < 5.0f) {
					focusX += 0.25f;
				}
			} else {
				if (focusX > -5.0f) {
					focusX -= 0.25f;
				}
			}

			transform.position = new Vector3(playerX + focusX, playerY + 1, transform.position.z);
		}

		// The clamp runs after both the follow and the goal move, so it caps the goal move as
		// well.
		if (LimitCamera) {
			Vector3 temp = transform.position;
			if (temp.y > LimitCameraY) {
				temp.y = LimitCameraY;
			}
            transform.position = temp;
        }

        if (view) {
            // view follows the camera and drops 0.0625 units below it per unit of player height.
            view.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - playerY * 0.0625f, viewTrans.position.z);
        }

        if (mask) {
            mask.transform.position = new Vector3(this.transform.position.x, maskTrans.position.y, maskTrans.position.z);
        }

        // Facing right, only rightward movement grows each offset, which then wraps downward.
        // Facing left, only leftward movement shrinks it, which then wraps upward. Movement
        // against the facing direction leaves the offset unchanged, so the layer then moves
        // one-for-one with the player.
        if (direction > 0) {
			//L1View
			if (L1View) {
				if (moveX > 0) {
					L1ViewDX += moveX * L1ViewRateX;
				}

				// Subtracting one Distance shifts the layer forward by exactly that amount. The
				// loop also handles a move larger than one period.
				while (L1ViewDX > L1ViewDistance) {
					L1ViewDX -= L1ViewDistance;
				}

				// Y sits below the camera by playerY times RateY; with playerY at 4 and a rate of
				// 1/32, that is 0.125 units.
				L1View.transform.position = new Vector3(L1ViewX + playerX - L1ViewDX, transform.position.y - playerY * L1ViewRateY, L1ViewTrans.position.z);
			}

			//L2View
			if (L2View) {
				if (moveX > 0) {
					L2ViewDX += moveX * L2ViewRateX;
				}

				while (L2ViewDX > L2ViewDistance) {
					L2ViewDX -= L2ViewDistance;
				}

				L2View.transform.position = new Vector3(L2ViewX + playerX - L2ViewDX, transform.position.y - playerY * L2ViewRateY, L2ViewTrans.position.z);
			}

			//L3View
			if (L3View) {
				if (moveX > 0) {
					L3ViewDX += moveX * L3ViewRateX;
				}

				while (L3ViewDX > L3ViewDistance) {
					L3ViewDX -= L3ViewDistance;
				}

				L3View.transform.position = new Vector3(L3ViewX + playerX - L3ViewDX, transform.position.y - playerY * L3ViewRateY, L3ViewTrans.position.z);
			}

			//L4View
			if (L4View) {
				if (moveX > 0) {
					L4ViewDX += moveX * L4ViewRateX;
				}

				while (L4ViewDX > L4ViewDistance) {
					L4ViewDX -= L4ViewDistance;
				}

				L4View.transform.position = new Vector3(L4ViewX + playerX - L4ViewDX, transform.position.y - playerY * L4ViewRateY, L4ViewTrans.position.z);
			}

			//L5View
			if (L5View) {
				if (moveX > 0) {
					L5ViewDX += moveX * L5ViewRateX;
				}

				while (L5ViewDX > L5ViewDistance) {
					L5ViewDX -= L5ViewDistance;
				}

				L5View.transform.position = new Vector3(L5ViewX + playerX - L5ViewDX, transform.position.y - playerY * L5ViewRateY, L5ViewTrans.position.z);
			}

			//L6View
			if (L6View) {
				if (moveX > 0) {
					L6ViewDX += moveX * L6ViewRateX;
				}

				while (L6ViewDX > L6ViewDistance) {
					L6ViewDX -= L6ViewDistance;
				}

				L6View.transform.position = new Vector3(L6ViewX + playerX - L6ViewDX, transform.position.y - playerY * L6ViewRateY, L6ViewTrans.position.z);
			}

			//L7View
			if (L7View) {
				if (moveX > 0) {
					L7ViewDX += moveX * L7ViewRateX;
				}

				while (L7ViewDX > L7ViewDistance) {
					L7ViewDX -= L7ViewDistance;
				}

				L7View.transform.position = new Vector3(L7ViewX + playerX - L7ViewDX, transform.position.y - playerY * L7ViewRateY, L7ViewTrans.position.z);
			}

			//L8View
			if (L8View) {
				if (moveX > 0) {
					L8ViewDX += moveX * L8ViewRateX;
				}

				while (L8ViewDX > L8ViewDistance) {
					L8ViewDX -= L8ViewDistance;
				}

				L8View.transform.position = new Vector3(L8ViewX + playerX - L8ViewDX, transform.position.y - playerY * L8ViewRateY, L8ViewTrans.position.z);
			}
			
			//L9View
			if (L9View) {
				if (moveX > 0) {
					L9ViewDX += moveX * L9ViewRateX;
				}

				while (L9ViewDX > L9ViewDistance) {
					L9ViewDX -= L9ViewDistance;
				}

				L9View.transform.position = new Vector3(L9ViewX + playerX - L9ViewDX, transform.position.y - playerY * L9ViewRateY, L9ViewTrans.position.z);
			}

			//ground
			if (moveX > 0) {
				groundDX += moveX * 1.00f;
			}

			while (groundDX > mapWidth) {
				groundDX -= mapWidth;
			}

			// With a rate of 1, the ground holds still in the world while groundDX grows, then
			// jumps 17.94 units ahead each time the offset wraps.
			ground.transform.position = new Vector3(groundX + playerX - groundDX, groundTrans.position.y, groundTrans.position.z);
		} else {
			//L1View
			if (L1View) {
				if (moveX < 0) {
					L1ViewDX += moveX * L1ViewRateX;
				}

				// Adding one Distance moves the layer back by that amount and keeps the offset
				// non-negative.
				while (L1ViewDX < 0) {
					L1ViewDX += L1ViewDistance;
				}

				L1View.transform.position = new Vector3(L1ViewX + playerX - L1ViewDX, transform.position.y - playerY * L1ViewRateY, L1ViewTrans.position.z);
			}

			//L2View
			if (L2View) {
				if (moveX < 0) {
					L2ViewDX += moveX * L2ViewRateX;
				}

				while (L2ViewDX < 0) {
					L2ViewDX += L2ViewDistance;
				}

				L2View.transform.position = new Vector3(L2ViewX + playerX - L2ViewDX, transform.position.y - playerY * L2ViewRateY, L2ViewTrans.position.z);
			}

			//L3View
			if (L3View) {
				if (moveX < 0) {
					L3ViewDX += moveX * L3ViewRateX;
				}

				while (L3ViewDX < 0) {
					L3ViewDX += L3ViewDistance;
				}

				L3View.transform.position = new Vector3(L3ViewX + playerX - L3ViewDX, transform.position.y - playerY * L3ViewRateY, L3ViewTrans.position.z);
			}

			//L4View
			if (L4View) {
				if (moveX < 0) {
					L4ViewDX += moveX * L4ViewRateX;
				}

				while (L4ViewDX < 0) {
					L4ViewDX += L4ViewDistance;
				}

				L4View.transform.position = new Vector3(L4ViewX + playerX - L4ViewDX, transform.position.y - playerY * L4ViewRateY, L4ViewTrans.position.z);
			}

			//L5View
			if (L5View) {
				if (moveX < 0) {
					L5ViewDX += moveX * L5ViewRateX;
				}

				while (L5ViewDX < 0) {
					L5ViewDX += L5ViewDistance;
				}

				L5View.transform.position = new Vector3(L5ViewX + playerX - L5ViewDX, transform.position.y - playerY * L5ViewRateY, L5ViewTrans.position.z);
			}

			//L6View
			if (L6View) {
				if (moveX < 0) {
					L6ViewDX += moveX * L6ViewRateX;
				}

				while (L6ViewDX < 0) {
					L6ViewDX += L6ViewDistance;
				}

				L6View.transform.position = new Vector3(L6ViewX + playerX - L6ViewDX, transform.position.y - playerY * L6ViewRateY, L6ViewTrans.position.z);
			}

			//L7View
			if (L7View) {
				if (moveX < 0) {
					L7ViewDX += moveX * L7ViewRateX;
				}

				while (L7ViewDX < 0) {
					L7ViewDX += L7ViewDistance;
				}

				L7View.transform.position = new Vector3(L7ViewX + playerX - L7ViewDX, transform.position.y - playerY * L7ViewRateY, L7ViewTrans.position.z);
			}

			//L8View
			if (L8View) {
				if (moveX < 0) {
					L8ViewDX += moveX * L8ViewRateX;
				}

				while (L8ViewDX < 0) {
					L8ViewDX += L8ViewDistance;
				}

				L8View.transform.position = new Vector3(L8ViewX + playerX - L8ViewDX, transform.position.y - playerY * L8ViewRateY, L8ViewTrans.position.z);
			}

			//L9View
			if (L9View) {
				if (moveX < 0) {
					L9ViewDX += moveX * L9ViewRateX;
				}

				while (L9ViewDX < 0) {
					L9ViewDX += L9ViewDistance;
				}

				L9View.transform.position = new Vector3(L9ViewX + playerX - L9ViewDX, transform.position.y - playerY * L9ViewRateY, L9ViewTrans.position.z);
			}

			//ground
			if (moveX < 0) {
				groundDX += moveX * 1.00f;
			}

			while (groundDX < 0) {
				groundDX += mapWidth;
			}

			ground.transform.position = new Vector3(groundX + playerX - groundDX, groundTrans.position.y, groundTrans.position.z);
		}

		// Stored only on paths that reach this line; the retry return and the finished stage-clear
		// return leave it unchanged.
		playerOldX = playerX;
	}
}
