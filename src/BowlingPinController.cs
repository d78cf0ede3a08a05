/*
 * A normal pin. When it falls, it plays the hit sound and reports to the stage manager.
 */
using UnityEngine;

public class BowlingPinController : BowlingPinControllerBase
{
    protected override void AfterDown()
    {
        GameSound.SeHitPin();
        gameController.stageManager.NormalPinDown(this);
    }
}
