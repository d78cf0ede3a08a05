/*
 * Hides its own mesh at Awake and runs the subclass's AfterTrigger the first time a collider
 * tagged Ball enters. Reset re-arms it so the trigger can fire again.
 */
using UnityEngine;

public abstract class AreaTriggerBase : MonoBehaviour {

	/// <summary>
	/// Set on the first Ball entry and cleared only by Reset, so AfterTrigger runs at most once
	/// between resets.
	/// </summary>
	private bool IsEnd = false;

	protected abstract void AfterTrigger();

	public void Reset() {
		IsEnd = false;
	}

	private void Awake() {
		MeshRenderer mrend = GetComponent<MeshRenderer>();
		if (mrend) {
			mrend.enabled = false;
		}
	}

	// Is called when collision had occuerd.
	private void OnTriggerEnter(Collider other) {
		// Do only once.
		if (IsEnd) {
			return;
		}

		if (other.gameObject.tag != "Ball") {
			return;
		}

		IsEnd = true;

		AfterTrigger();
	}

}
