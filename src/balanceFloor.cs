/*
 * Forces the rotation to the Euler angles in balanceVec every physics step, undoing any tilt.
 */
using UnityEngine;

public class balanceFloor : MonoBehaviour {

	public Vector3 balanceVec;


	void FixedUpdate () {

		transform.rotation = Quaternion.Euler(balanceVec);

	}
}
