/*
 * Tells the game controller the ball has fallen when AfterTrigger runs.
 */
using UnityEngine;

public class AreaBottomTrigger : AreaTriggerBase
{
    protected override void AfterTrigger()
    {
        GameController.Instance.BallFallen();
    }
}
