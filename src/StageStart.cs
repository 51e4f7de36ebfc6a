/*
 * Shows the stage number, passing mark and saved score, then plays an intro once the player is
 * ready, sets the player moving with BGM after startTime seconds, and destroys itself deadTime
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageStart : MonoBehaviour
{
	private GameObject playerObj;
	private Player player;
	private bool startFlg;

	public float startTime = 4.5f;
	public float deadTime = 2f;

	// Use this for initialization
	void Start ()
	{
		playerObj = GameObject.FindGameObjectWithTag ("Player");
		player = playerObj.GetComponent<Player>();
		startFlg = true;

		Text stagetext = transform.FindChild ("Text").GetComponent<Text> ();
		stagetext.text = "Stage " + GlobalObject.gSelectedArea + "-" + GlobalObject.gSelectedStage;

		Text star = transform.FindChild ("StartEffectTarget/StartEffectTargetNum").GetComponent<Text> ();
		GlobalObject gd = GameObject.Find ("GameData").GetComponent<GlobalObject> ();
		// The area and stage numbers start at 1, so area 3, stage 2 with gStageNum 10 gives
		// (3-1)*10+2-1 = 21.
		star.text = "" + gd.StagePassingMark [(GlobalObject.gSelectedArea-1)*GlobalObject.gStageNum+GlobalObject.gSelectedStage-1];

		Text coreCount = transform.FindChild ("StartEffectHigh/StartEffectHighNum").GetComponent<Text> ();
		coreCount.text = "" + GlobalObject.GetScore (GlobalObject.gSelectedArea-1,GlobalObject.gSelectedStage-1);
	}

	// Update is called once per frame
	void Update ()
	{
		if(startFlg && player.getStatus()==Player.EGameState.eReady)
		{
			// Clearing the flag means the intro starts only once, even while the player stays
			// ready.
			startFlg = false;
			GetComponent<Animator> ().SetTrigger ("Play");
			Invoke ("StartGame", startTime);
		}
	}

	private void StartGame()
	{
		if (player) {
			player.changeStatus(Player.EGameState.eMove);

			SoundManager.instance.PlayBGM(1);
		}
		// Scheduled even when the player is gone, so the object is still removed.
		Invoke ("Dead", deadTime);
	}

	private void Dead()
	{
		Destroy (gameObject);
	}

}
