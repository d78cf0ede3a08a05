/*
 * Works out the ground's x and z edges at Awake from its position and local scale. For example, a
 * scale x of 10 at x 2 gives leftX -3 and rightX 7.
 */
using UnityEngine;

public class GroundController : MonoBehaviour {

	public float width;
	public float depth;
	public float leftX;
	public float rightX;
	public float nearZ;
	public float farZ;

	private void Awake() {
		width = transform.localScale.x;
		depth = transform.localScale.z;
		Vector3 center = transform.position;
		leftX = center.x - width / 2.0f;
		rightX = center.x + width / 2.0f;
		nearZ = center.z - depth / 2.0f;
		farZ = center.z + depth / 2.0f;
	}

}
