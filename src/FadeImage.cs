/*
 * Fades this object's UI Image by having iTween tween a value from 0 to 1 or back, calling
 * SetValue each step, which also forces the RGB to white.
 */
using UnityEngine;

public class FadeImage : MonoBehaviour {

	// 透明→不透明へフェードイン
	public void FadeIn(float time) {
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0f, 
			"to", 1f, 
			"time", time, 
			"onupdate", "SetValue"));
	}

	// 不透明→透明へフェードアウト
	public void FadeOut(float time) {
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1f, 
			"to", 0f, 
			"time", time, 
			"onupdate", "SetValue"));
	}

	void SetValue(float alpha) {
		gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color (1f, 1f, 1f, alpha);
	}

}
