/*
 * A gimmick that adds nothing to the shared base behaviour.
 */
using UnityEngine;

public class BlockStaticController : GimmickControllerBase
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }
}
