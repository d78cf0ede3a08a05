/*
 * Blinks a UI Text after a one-second wait: FixedUpdate adds fixed time to PhaseTime, then moves
 * alpha up to 1 and back to 0 at a steady speed.
 */
using UnityEngine;
using UnityEngine.UI;

//
// ローディング中の文字を点滅させるクラス
//
public class LoadingTextController : StatableMonoBehaviour {
	
	private const float DefaultFadeDuration = 0.5f;
	
    public static Text text;
	
	private float alpha;
	private float alphaSpeed;

	private bool plus = true;

	public void Show(string str) {
		text.text = str;
		alpha = 0;
		UpdateAlpha();
	}
	
	// Use this for initialization
	private void Awake()
	{
		text = GetComponent<Text>();
		SetAlphaSpeedFromDuration(DefaultFadeDuration);
	}
	void Start () {
		
	}
	
	// durationの半分で点灯して、残り半分で消灯する
	void SetAlphaSpeedFromDuration(float duration) {
		// With the default 0.5 duration the speed is 4 per second, so fading from 0 to 1 takes
		// 0.25 seconds.
		alphaSpeed = 1/(duration/2);
	}
	
	void FixedUpdate ()
	{
		PhaseTime += Time.fixedDeltaTime;
		if (PhaseTime < 1) {
			return;
		}
		
		if (plus) {
			alpha += alphaSpeed * Time.fixedDeltaTime;
			if (alpha > 1) {
				alpha = 1;
				plus = false;
			}
		}
		else {
			alpha -= alphaSpeed * Time.fixedDeltaTime;
			if (alpha < 0) {
				alpha = 0;
				plus = true;
			}
		}
		
		UpdateAlpha();
	}
	
	void UpdateAlpha() {
		Color tmp = text.color;
		tmp.a = alpha;
		text.color = tmp;
	}

}
