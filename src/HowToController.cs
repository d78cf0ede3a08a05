/*
 * Saves that the how-to screen has been seen, then steps through fade-in, idle and fade-out
 * states. On the first tap it loads either the title or the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToController : StatableMonoBehaviour {

	private enum States {
		FadeIn,
		Ready,
		Idle,
		FadeOut,
		Exit
	}

	/// <summary>
	/// Static so a caller can choose the destination before this scene loads: true goes to Title,
	/// false to Game.
	/// </summary>
	public static bool backToTitle = true;

	void Start() {
		// The seen flag that gets saved depends on whether a Round1 challenge is active.
		if (GameController.isRound1Challenge) {
			SaveDataManager.SetRound1HowToSceneShown();
		}
		else {
			SaveDataManager.SetHowToSceneShown();
		}
	}

	void LateUpdate() {
		switch ((States)State) {
			case States.FadeIn:
				if (SceneFade.IsFadeEnd()) {
					State = (int)States.Ready;
				}
				break;
			case States.Ready:
				// Ready lasts exactly one frame before input is accepted.
				State = (int)States.Idle;
				break;
			case States.Idle:
				if (GameInput.IsBegan()) {
					string sceneName = backToTitle ? 
						"Title" : "Game";
					// The state advances only if the load request is accepted; otherwise the next
					// tap tries again.
					if (SceneFade.LoadLevel(sceneName, 0.5f)) {
						State = (int)States.FadeOut;
					}
				}
				break;
			case States.FadeOut:
				if (SceneFade.IsFadeEnd()) {
					State = (int)States.Exit;
				}
				break;
			case States.Exit:
				break;
			default:
				Debug.LogError(this + "LateUpdate switch default Error");
				break;
		}
	}

}
