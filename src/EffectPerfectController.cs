/*
 * Plays a one-shot grow-in and fade-in on a UI image and then destroys it. For 1.5 s the image
 * scales down from twice its size while its alpha rises from 0.5 to 1. It then waits 0.5 s more,
 * so it lives for the 2.0 s exposed as TotalDuration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EffectPerfectController : MonoBehaviour {

	private const float AnimDuration = 1.5f;
	private const float WaitDuration = 0.5f;
	public const float TotalDuration = 2.0f;

	private Image image;

	void Start() {
		image = gameObject .GetComponent<Image> ();
		StartCoroutine( AnimCoroutine () );
	}

	private IEnumerator AnimCoroutine() {
		float time = AnimDuration;
		iTween.ScaleFrom( gameObject, iTween.Hash(
				"x"			, 2.0f,
			   	"y"			, 2.0f,
				"easeType"	, iTween.EaseType.easeOutSine,
				"time"		, time
		));
		iTween.ValueTo( gameObject, iTween.Hash(
				"from"		, 0.5f,
				"to"		, 1.0f,
				"onupdate"	, "SetAlphaValue",
				"onupdatetarget", gameObject,
				"easeType"	, iTween.EaseType.easeOutSine,
				"time"		, time
		));

		yield return new WaitForSeconds (time);
		yield return new WaitForSeconds (WaitDuration);

		Destroy( gameObject );
	}

	/// <summary>
	/// iTween calls this by name through onupdate, so renaming it stops the fade. It also resets
	/// the color to white on every update.
	/// </summary>
	private void SetAlphaValue(float alpha) {
		image.color = new Color (1.0f, 1.0f, 1.0f, alpha);
	}
}
