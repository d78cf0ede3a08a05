/*
 * Spawns the game's feedback images as children of this panel. Start loads the five prefabs from
 * Resources. Each Effect method plays its sound first, if it has one, and then instantiates its
 * prefab under the panel. An Effect call made before Start has run has no loaded prefab to
 * instantiate.
 */
using UnityEngine;

public class EffectPanelController : MonoBehaviour {

	private GameObject effectNiceImagePrefab;
	private GameObject effectYahImagePrefab;
	private GameObject effectGetImagePrefab;
	private GameObject effectPerfectImagePrefab;
	private GameObject effectStageClearPrefab;

	public GameObject EffectNice() {
		GameSound.SeNice ();
		return CreateEffect( effectNiceImagePrefab );
	}

	public GameObject EffectYah() {
		GameSound.SeYah ();
		return CreateEffect( effectYahImagePrefab );
	}

	public GameObject EffectGet() {
		return CreateEffect( effectGetImagePrefab );
	}

	public GameObject EffectPerfect() {
		GameSound.SePerfect ();
		return CreateEffect( effectPerfectImagePrefab );
	}

	public GameObject EffectStageClear() {
		return CreateEffect( effectStageClearPrefab );
	}

	// Use this for initialization
	void Start () {
		effectNiceImagePrefab 		= Resources.Load ("EffectImages/EffectNice Image") 		as GameObject;
		effectYahImagePrefab 		= Resources.Load ("EffectImages/EffectYah Image") 		as GameObject;
		effectGetImagePrefab 		= Resources.Load ("EffectImages/EffectGet Image") 		as GameObject;
		effectPerfectImagePrefab 	= Resources.Load ("EffectImages/EffectPerfect Image") 	as GameObject;
		effectStageClearPrefab 		= Resources.Load ("EffectImages/EffectStageClear") 		as GameObject;
	}

	//  エフェクトの作成
	private GameObject CreateEffect( GameObject prefab ) {
		GameObject go = GameObject.Instantiate (prefab);

		// Passing false keeps the prefab's local position, rotation and scale relative to the
		// panel instead of preserving its world placement.
		go .transform .SetParent (transform, false);

		return go;
	}
}
