/*
 * Switches the player into swimming while the player is inside this trigger. Entry sets the swim
 * animation flag, default_gravity and default_jumpForce, and exit restores the values captured in
 * Start.
 */
using UnityEngine;

public class WaterObject : MonoBehaviour {

	GameObject playerObj;
	Player player;

	Animator anim;
	Rigidbody2D rb2D;
	float gravity;
	float jumpForce;
    public float default_gravity = 0.5f;
    public float default_jumpForce = 1.5f;

	void Start () {
		playerObj = GameObject.FindGameObjectWithTag("Player");
		player = playerObj.GetComponent<Player> ();

		anim = playerObj.GetComponentInChildren<Animator> ();

		rb2D = playerObj.GetComponent<Rigidbody2D> ();
		// The originals are captured only once, at Start, so changes made elsewhere afterward are
		// overwritten on exit.
		gravity = rb2D.gravityScale;
		jumpForce = player.jumpForce;
	}
	
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("Player")) {
			Debug.Log ("Swimming");
			anim.SetBool ("isSwim", true);
			rb2D.gravityScale = default_gravity;
			player.jumpForce = default_jumpForce;
			player.IsSwim = true;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.CompareTag ("Player")) {
			Debug.Log ("Swimming end");
			anim.SetBool ("isSwim", false);
			rb2D.gravityScale = gravity;
			player.jumpForce = jumpForce;
			player.IsSwim = false;
		}
	}
}
