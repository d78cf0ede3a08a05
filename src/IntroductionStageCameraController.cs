/*
 * Starts at the first node of its own iTweenPath, placed there in Awake, and flies along the path
 * named StageCameraPath1 when StartMoving is called. isEndMoving becomes true when the tween
 * completes, or earlier when input begins, which also stops the tween.
 */
using UnityEngine;

public class IntroductionStageCameraController : MonoBehaviour {

	private const string PathName = "StageCameraPath1";

	[System.NonSerialized]
	public bool isEndMoving = false;

	public float duration = 1.5f;

	public void StartMoving() {
		iTween.MoveTo( gameObject, iTween.Hash(
				"path"	  , iTweenPath.GetPath( PathName ),
 				"time"	  , duration,
			  	"easeType", iTween.EaseType.easeInOutSine,
				"oncomplete"      , "EndMoving",
               	"oncompletetarget" , gameObject
		));
	}

	void Awake() {
		Vector3 pos = gameObject.GetComponent<iTweenPath>() .nodes [0];
		transform.position = pos;
	}

	void LateUpdate() {
		if( GameInput.IsBegan() && !isEndMoving ) {
			iTween.Stop( gameObject );
			isEndMoving = true;
		}
	}

	void EndMoving() {
		isEndMoving = true;
	}
}
