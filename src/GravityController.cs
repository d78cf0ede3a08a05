/*
 * Sets world gravity every frame. In the editor the direction comes from the arrow keys and space
 * bar; on a device it comes from the accelerometer. The direction is normalized, then scaled to
 * 9.81 times gravityScale.
 */
using UnityEngine;

public class GravityController : MonoBehaviour {

	private const float Gravity = 9.81f;

	public float gravityScale = 1.0f;

	private void Update() {
		Vector3 dir = new Vector3();
		if (Application.isEditor) {
			dir.x = Input.GetAxis("Horizontal");
			dir.z = Input.GetAxis("Vertical");
			if (Input.GetKey("space")) {
				dir.y = 1.0f;
			}
			else {
				// With no keys held the direction is (0,-1,0), giving gravity (0,-9.81,0) at scale
				// 1.
				dir.y = -1.0f;
			}
		}
		else {
			dir.x = Input.acceleration.x;
			// The device's y and z readings are swapped into world z and y.
			dir.z = Input.acceleration.y;
			dir.y = Input.acceleration.z;
		}
		Physics.gravity = Gravity * dir.normalized * gravityScale;
	}

}
