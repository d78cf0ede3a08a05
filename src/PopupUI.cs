/*
 * Activates an object with a quick grow-in from 20% scale. Hide shrinks it back to 20% and
 * deactivates it when iTween's tween completes.
 */
using UnityEngine;

public class PopupUI : MonoBehaviour {

	private Vector3 defaultScale;

	// Use this for initialization
	void Awake() {
		defaultScale = transform.localScale;
	}
	
	public void Show() {
		gameObject.SetActive(true);

		// Restoring the scale saved in Awake first makes the grow-in end at full size, even after
		// a Hide left it shrunk.
		transform.localScale = defaultScale;
		iTween.ScaleFrom(
			gameObject,
			iTween.Hash(
				"scale", new Vector3(0.2f, 0.2f, 1),
				"islocal", true,
				"time", 0.15f,
				"easeType", iTween.EaseType.easeInSine));
	}

	public void Hide() {
		iTween.ScaleTo(
			gameObject,
			iTween.Hash(
				"scale", new Vector3(0.2f, 0.2f, 1.0f),
				"islocal", true,
				"time", 0.2f,
				"oncomplete", "EndHidePopupWindow",
				"oncompletetarget", this.gameObject,
				"easeType", iTween.EaseType.easeOutSine));
	}

	void EndHidePopupWindow() {
		gameObject.SetActive(false);
	}
}
