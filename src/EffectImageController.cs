/*
 * Animates a UI image into place and then removes it, using the animation chosen by the type field
 * before Start runs. Start records the image's resting world position, shifts it 640 units right
 * and squashes it to 0.8 height. It then runs one coroutine that tweens the image back with
 * iTween, holds for 0.2 s, fades it out through an added FadeImage and destroys the object. With
 * None the image stays where it is and is never destroyed by this component.
 */
using UnityEngine;
using System.Collections;

public class EffectImageController : MonoBehaviour {

	public enum ActionType {
		None,
		Slide,			// スライドイン
		SlideBounce,	// スライド＋跳ね返しor膨らみ
	}
	public ActionType type = ActionType.None;

	private RectTransform rt;
	private Vector3 moveToPos;

	// Use this for initialization
	void Start () {
		rt = (RectTransform)transform;
		// Captured before the offset below, so the slide ends exactly where the image was placed.
		moveToPos = rt.position;

		if( type == ActionType.None ) {
			return;
		}
		Vector3 pos = rt.position;
		pos .x += 640.0f;
		rt.position = pos;
		rt .localScale = new Vector3 (1.0f, 0.8f, 1.0f);

		if( type == ActionType.Slide ) {
			StartCoroutine( SlideAction() );
		}else if( type == ActionType.SlideBounce ) {
			StartCoroutine( SlideBounceAction() );
		}
	}
	
	/// <summary>
	/// Position and scale tween together over 0.6 s, and the whole run takes 0.6 + 0.2 + 0.15 =
	/// 0.95 s before the destroy.
	/// </summary>
	private IEnumerator SlideAction() {
		{
			float time = 0.6f;
			iTween.MoveTo (gameObject, iTween.Hash (
						"x"		  , moveToPos.x,
						"time"	  , time,
					  	"easeType", iTween.EaseType.easeOutSine
				));
			iTween.ScaleTo (gameObject, iTween.Hash (
						"x"		  , 1.0f,
						"y"		  , 1.0f,
						"time"	  , time,
						"easeType", iTween.EaseType.easeOutSine
				));
			yield return new WaitForSeconds (time);
		}
		yield return new WaitForSeconds (0.2f);
		{
			float time = 0.15f;
			FadeImage fi = gameObject.AddComponent <FadeImage>();
			fi.FadeOut( time );
			yield return new WaitForSeconds (time);
		}

		Destroy ( gameObject );
	}

	/// <summary>
	/// Slides in with no scale tween, so the image arrives still at 0.8 height. It then squashes
	/// and stretches through 0.8×1.2, 1.2×0.8, 0.9×1.1 and 1.1×0.9 before returning to 1. Each wait
	/// equals its tween's time, so no two scale tweens overlap.
	/// </summary>
	private IEnumerator SlideBounceAction() {
		{
			float time = 0.6f;
			iTween.MoveTo (gameObject, iTween.Hash (
						"x"		  , moveToPos.x,
						"time"	  , time,
					  	"easeType", iTween.EaseType.easeInSine
				));
			yield return new WaitForSeconds (time);
		}
		{
			float time = 0.2f;
			iTween.ScaleTo (gameObject, iTween.Hash (
						"x"		  , 0.8f,
						"y"		  , 1.2f,
						"time"	  , time,
						"easeType", iTween.EaseType.easeOutSine
				));
			yield return new WaitForSeconds (time);
		}
		{
			float time = 0.2f;
			iTween.ScaleTo (gameObject, iTween.Hash (
						"x"		  , 1.2f,
						"y"		  , 0.8f,
						"time"	  , time,
						"easeType", iTween.EaseType.easeInSine
				));
			yield return new WaitForSeconds (time);
		}
		{
			float time = 0.15f;
			iTween.ScaleTo (gameObject, iTween.Hash (
						"x"		  , 0.9f,
						"y"		  , 1.1f,
						"time"	  , time,
						"easeType", iTween.EaseType.easeOutSine
				));
			yield return new WaitForSeconds (time);
		}
		{
			float time = 0.15f;
			iTween.ScaleTo (gameObject, iTween.Hash (
						"x"		  , 1.1f,
						"y"		  , 0.9f,
						"time"	  , time,
						"easeType", iTween.EaseType.easeInSine
				));
			yield return new WaitForSeconds (time);
		}
		{
			float time = 0.08f;
			iTween.ScaleTo (gameObject, iTween.Hash (
						"x"		  , 1.0f,
						"y"		  , 1.0f,
						"time"	  , time,
						"easeType", iTween.EaseType.easeOutSine
				));
			yield return new WaitForSeconds (time);
		}
		yield return new WaitForSeconds (0.2f);
		{
			float time = 0.15f;
			FadeImage fi = gameObject.AddComponent <FadeImage>();
			fi.FadeOut( time );
			yield return new WaitForSeconds (time);
		}

		Destroy ( gameObject );
	}
}
