/*
 * Shows a message for two seconds, eases it upward with iTween over 0.6 seconds, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class MessageText : StatableMonoBehaviour {

	void Start() {
		StartCoroutine(AnimCoroutine());
	}

	IEnumerator AnimCoroutine() {
		yield return new WaitForSeconds(2);
		float duration = 0.6f;
		iTween.MoveTo(gameObject, iTween.Hash("y", Screen.height - 116f + 36f, "time", duration, "easeType", iTween.EaseType.easeInSine));
		// Waits as long as the tween runs, so the object is destroyed only after the move
		// finishes.
		yield return new WaitForSeconds(duration);
		Destroy(gameObject);
		yield return null;
	}

}
