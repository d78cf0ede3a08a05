/*
 * Shows one image per ball for the current stage, then hides them one at a time from the highest
 * index down as balls are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemainBallsPanelController : MonoBehaviour {

	GameController gameController;
	int currentIndex;

	public void ManualInit() {
		gameController = GameController.Instance;
		InitRemainBallImages();
		// Starts at the last slot, matching where InitRemainBallImages placed the first ball.
		currentIndex = gameController.ballManager.CurrentStageBallsMax() - 1;
	}

	public void HideCurrent() {
		transform.GetChild(currentIndex).gameObject.SetActive(false);
		currentIndex--;
		// Clamped at 0, so extra calls keep hiding child 0 instead of indexing below it.
		if (currentIndex < 0) {
			currentIndex = 0;
		}
	}

	void InitRemainBallImages() {
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}

		int targetIndex = gameController.ballManager.CurrentStageBallsMax() - 1;
		GameObject ballsHanger = gameController.ballManager.gameObject;
		// Fills slots backwards. With a max of 3, the first ball goes to child 2, the second to
		// child 1 and the third to child 0. Balls beyond the max are ignored. The panel needs at
		// least max children.
		foreach (Transform ball in ballsHanger.transform) {
			Sprite sprite = ball.gameObject.GetComponent<BallController>().remainBallSprite;
			GameObject remainBallObj = transform.GetChild(targetIndex).gameObject;
			remainBallObj.SetActive(true);
			Image remainBallImg = remainBallObj.GetComponent<Image>();
			remainBallImg.sprite = sprite;
			remainBallImg.SetNativeSize();
			targetIndex--;
			if (targetIndex < 0) {
				break;
			}
		}
	}

}
