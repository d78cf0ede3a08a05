/*
 * After each frame's updates, keeps a UI label over its world target. It projects the point height
 * units above the target through the current camera. A null target leaves the label where it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetNameText : MonoBehaviour {

	public Transform target;
	GameController gameController;
	Vector3 screenPoint;
	float height = 1.0f;

	public float Height {
		set { height = value; }
		get { return height; }
	}

	void Awake() {
		// Requires an object named GameController in the scene.
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void LateUpdate() {
		if (target == null) {
			return;
		}

		Vector3 newPos = new Vector3(target.position.x, target.position.y + height, target.position.z);
		screenPoint = gameController.cameraManager.currentCamera.WorldToScreenPoint(newPos);
		// height is added again here in screen pixels, so with height 1 the label sits one pixel
		// above the projected point.
		transform.position = new Vector3(screenPoint.x, screenPoint.y + height, 0);
		transform.rotation = Quaternion.identity;
	}

}
