/*
 * A block gimmick with a colour setting. Its collisions go to the shared gimmick collision
 * handling, except for HARD blocks, which ignore them.
 */
using UnityEngine;

public class BlockController : GimmickControllerBase
{
#pragma warning disable 0414

    public enum BlockColor
    {
        BLUE = 0,
        GREEN = 1,
        BLACK = 2,
        PURPLE = 3,
        RED = 4,
        WHITE = 5,
        YELLOW = 6,
        HARD = 7,
    }

    public BlockColor color = BlockColor.GREEN;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected void OnCollisionEnter(Collision other)
    {
        // HARD blocks skip Collided, so touching one never marks it hit or releases it from a
        // mover or group.
        if(color == BlockColor.HARD)
        {
            return;
        }

        Collided(other.gameObject);
    }
}
