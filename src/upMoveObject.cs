/*
 * Rises at speed units per second and destroys itself deadTime seconds after Start.
 */
using UnityEngine;

public class upMoveObject : MonoBehaviour {

	public float deadTime = 4;

	public float speed = 3;

	void Start () {
		
		Invoke ("Dead", deadTime);
	}
	void Dead(){

		Destroy (gameObject);
	}

	void Update () {

		transform.position += new Vector3(0 , speed * Time.deltaTime ,0);



	}
}
