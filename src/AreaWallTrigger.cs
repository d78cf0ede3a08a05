/*
 * Reports the ball leaving the play area to the game controller, at most once per trigger reset.
 */
using UnityEngine;

public class AreaWallTrigger : AreaTriggerBase {

	protected override void AfterTrigger() {
		GameController.Instance.BallAreaOut();
	}

}
