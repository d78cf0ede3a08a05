/*
 * Plays the stage-clear banner. Start plays a sound, finds three child images by name and hides
 * the light image. It then launches three coroutines that run side by side. The stage and clear
 * images slide in from opposite sides over 0.85 s. From 0.65 s, a light image grows and fades for
 * 1 s while a star burst is spawned. TotalDuration is how long GameController waits on this effect
 * before moving on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EffectStageClearController : MonoBehaviour
{
	const float SlideInDuration = 0.85f;
	const float LightDuration = 1.0f;

	/// <summary>
	/// 0.85 + 1.0 = 1.85 s. The light actually starts at 0.65 s and ends at 1.65 s, so the total
	/// leaves a short margin after it.
	/// </summary>
	public const float TotalDuration = SlideInDuration + LightDuration;
	
	/// <summary>
	/// Expected to carry an EffectStarsController, which StarCoroutine starts by hand after
	/// instantiating it.
	/// </summary>
	public GameObject starsPrefab;
	Image stageImage;
	Image clearImage;
	Image lightImage;
	
	
	#region Unity
	void Start ()
	{
		GameSound.SeClear();
		
		stageImage = gameObject.transform.FindChild("Stage Image").GetComponent<Image>();
		clearImage = gameObject.transform.FindChild("Clear Image").GetComponent<Image>();
		lightImage = gameObject.transform.FindChild("Light Image").GetComponent<Image>();
		
		// The light starts fully transparent, so it stays invisible until its fade begins at alpha
		// 1 after 0.65 s.
		SetLightAlphaValue(0f);

		StartCoroutine(SlideInCoroutine());
		StartCoroutine(LightCoroutine());
		StartCoroutine(StarCoroutine());
	}
	#endregion
	
	
	IEnumerator SlideInCoroutine ()
	{
		float time = SlideInDuration;
		{
			Vector3 pos = stageImage.transform.localPosition;
			// MoveFrom places each image 640 units away in local x (stage to the left, clear to
			// the right) and eases it back to where it sits in the scene.
			iTween.MoveFrom(stageImage.gameObject, iTween.Hash(
				"x", pos.x - 640,
				"islocal", true,
				"easeType", iTween.EaseType.easeOutSine,
				"time", time
			));
		}
		{
			Vector3 pos = clearImage.transform.localPosition;
			iTween.MoveFrom(clearImage.gameObject, iTween.Hash(
				"x", pos.x + 640,
				"islocal", true,
				"easeType", iTween.EaseType.easeOutSine,
				"time", time
			));
		}
		
		yield return new WaitForSeconds(time);
	}
	
	IEnumerator LightCoroutine ()
	{
		yield return new WaitForSeconds(SlideInDuration - 0.2f);
		
		float time = LightDuration;
		
		iTween.ScaleTo(lightImage.gameObject, iTween.Hash(
			"x", 2f,
			"y", 2f,
			"easeType", iTween.EaseType.easeOutSine,
			"time", time
		));
		// iTween calls SetLightAlphaValue by name on this object each update, so that method must
		// keep its name for the fade from 1 to 0.25 to work.
		iTween.ValueTo(lightImage.gameObject, iTween.Hash(
			"from", 1f,
			"to", 0.25f,
			"onupdate", "SetLightAlphaValue",
			"onupdatetarget", gameObject,
			"easeType", iTween.EaseType.easeOutSine,
			"time", time
		));

		yield return new WaitForSeconds(time);

		// Once the 1 s tweens have run, the light object is destroyed and the field cleared.
		Destroy(lightImage.gameObject);
		lightImage = null;
	}

	IEnumerator StarCoroutine ()
	{
		yield return new WaitForSeconds(SlideInDuration - 0.2f);

		GameObject go = Instantiate(starsPrefab);
		go.transform.SetParent(transform, false);
		go.transform.localPosition = Vector3.zero;
		// Spawns a burst of 16 stars reaching up to 450 units, each living about one second.
		go.GetComponent<EffectStarsController>().ManualInitAndStart(16, 450f, 1f);

		yield return null;
	}
	
	void SetLightAlphaValue (float alpha)
	{
		lightImage.color = new Color(1f, 1f, 1f, alpha);
	}
}
