/*
 * Stacks short-lived message texts under this panel. Each new message is placed 36 units below the
 * lowest child already there.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePanelController : StatableMonoBehaviour {

	GameObject messageTextPrefab;

	void Awake() {
		messageTextPrefab = Resources.Load("UI/MessageText") as GameObject;
	}

	/// <summary>
	/// Hides every existing child and then the panel itself.
	/// </summary>
	public void ManualInit() {
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
		gameObject.SetActive(false);
	}

	public void ShowMessage(string message) {
		GameObject messageTextObj = (GameObject)Instantiate(messageTextPrefab, Vector3.zero, Quaternion.identity);
		Text messageText = messageTextObj.GetComponent<Text>();
		messageText.text = message;
		messageTextObj.transform.SetParent(gameObject.transform, false);
		// new message's position.
		Vector3 lowestPosition = Vector3.zero;
		// The new text is already parented at local zero, so it is included in this scan.
		foreach (Transform child in gameObject.transform) {
			Vector3 vec = child.transform.localPosition;
			if (vec.y < lowestPosition.y) {
				lowestPosition = vec;
			}
		}
		Vector3 newPosition = lowestPosition ;
		if (newPosition.y > 0) {
			newPosition.y = 0;
		}
		// The first message stays at y 0. With children at 0 and -36, a new message goes to -72.
		if (transform.childCount > 1) {
			newPosition.y -= 36;
		}
		messageTextObj.transform.localPosition = newPosition;
	}

}
