/*
 * Tracks a held pointer: after OnPointerDown, Update accumulates time and IsOn turns true once it
 * exceeds delayTime. OnPointerUp resets the timer and the flag.
 */
using UnityEngine;

public class RepeatButton : MonoBehaviour {
	[SerializeField]
	private float delayTime;
	private bool isOn;
	private bool pushStart;
	private float time;

	public float DelayTime {
		get {
			return delayTime;
		}
		set {
			delayTime = value;
		}
	}
	public bool IsOn {
		get {
			return isOn;
		}
	}
	
	void Update() {
		if (pushStart) {
			time += Time.deltaTime;
			if (time > delayTime) {
				isOn = true;
				return;
			}
		}
	}
	public void OnPointerDown() {
		pushStart = true;
	}
	public void OnPointerUp() {
		time = 0;
		pushStart = false;
		isOn = false;
	}

}
