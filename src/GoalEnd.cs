using UnityEngine;
using System.Collections;

public class GoalEnd : MonoBehaviour
{
	private GameObject playerObj;
	private Player player;

	// Use this for initialization
	void Start ()
	{
		playerObj = GameObject.FindGameObjectWithTag ("Player");
		player = playerObj.GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Skips the clear effect if the Player component is missing or destroyed.
		if (player) {
			if (player.getStatus () == Player.EGameState.eStageClear) {
				GetComponent<Animator> ().SetTrigger ("Play");
				StartCoroutine(EndEffect());
				// Once started, the effect is not started again; the removal coroutine still runs.
				enabled = false;
			}
		}
	}

	private IEnumerator EndEffect()
	{
		// Removes the effect object three seconds after being started.
		yield return new WaitForSeconds (3f);
		Destroy (this.gameObject);
	}
}
