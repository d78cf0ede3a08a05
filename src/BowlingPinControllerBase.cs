/*
 * The shared base for bowling pins. It detects when a pin has been knocked over and calls
 * AfterDown for it once. Start records the start pose and launches a coroutine that polls
 * CheckDown on a staggered schedule. A pin only counts as down after a collision or an explosion
 * has set firstCollided. Pins on a mover or group are snapped back to their starting local pose
 * every frame until they are released.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ボウリングピンの親クラス. 面倒な処理を担ってる.
/// </summary>
public abstract class BowlingPinControllerBase : GimmickControllerBase
{
    /// <summary>
    /// Degrees of x tilt away from the start angle that are tolerated before the pin counts as
    /// down.
    /// </summary>
    protected const float Threshold = 0.5f;

    protected GameController gameController;
    [System.NonSerialized]
    public int updateGroupID = 0;   // Updateの処理をなるべくばらける為、同時には処理しないグループID.
    /// <summary>
    /// This and updateGroupID are read once, when UpdateCoroutine begins in Start, so changing them
    /// later has no effect.
    /// </summary>
    [System.NonSerialized]
    public int updateGroupIDMax = 0;

    /// <summary>
    /// Latched true right after AfterDown runs. It ends the polling loop and makes CheckDown return
    /// true from then on.
    /// </summary>
    protected bool isDown = false;
    protected bool isMoverFinished = false;

    public bool IsDown()
    {
        return CheckDown();
    }

    /// <summary>
    /// Does nothing for pins on a mover or group, since Update holds those in place instead.
    /// </summary>
    public void Reset()
    {
        if (useMover || useGroup)
        {
            return;
        }

        // 左上に飛ばし、ボールが当たらない位置からRespawnさせる
        CommonFuncs.Respawn(
            this.gameObject,
            startWorldPosition,
            startWorldEulerAngles
        );
        // Keeps the respawned pin still until something hits it.
        rb.Sleep();
	}

    /// <summary>
    /// Called by ExplodeCollider. It counts as a hit, so the pin can be judged down, and it
    /// releases the pin from any mover or group.
    /// </summary>
    public void Exploded()
    {
        firstCollided = true;
        TryFinishMoverOrGroup();
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        // Looked up by object name, so the scene needs an object called GameController when pins
        // start.
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        SaveStartData();
        StartCoroutine(UpdateCoroutine());
    }

    /// <summary>
    /// いろいろの制御の為の時間を空けて、CheckDownの頻度を減らしている.
    /// </summary>
    /// <returns></returns>
	protected virtual IEnumerator UpdateCoroutine()
	{
        // Example: with updateGroupID 2 and updateGroupIDMax 5, the pin waits 2/30 s, checks, then
        // waits 3/30 s. Each pin therefore checks once every 5/30 s at its own offset.
        var beforeWaitTime = updateGroupID * (1.0f / 30.0f);
        var afterWaitTime = updateGroupIDMax * (1.0f / 30.0f) - beforeWaitTime;

        while (true)
        {
            if(isDown)
            {
                break;
            }

            yield return new WaitForSeconds(beforeWaitTime);
            if(firstCollided && CheckDown())
            {
                AfterDown();
                isDown = true;
            }
            yield return new WaitForSeconds(afterWaitTime);
        }

        yield return null;
	}

    protected virtual void Update()
    {
        if(finished)
        {
            return;
        }

        // Held pins are snapped back every frame until ChangeParentToDoneModels sets finished.
        if (useMover || useGroup)
        {
            ResetForMover();
        }
    }

    /// <summary>
    /// Restores the local pose saved at Start, so the pin rides with its moving parent without
    /// drifting.
    /// </summary>
    protected virtual void ResetForMover()
    {
        // ワールド座標で固定されている場合のリセット
        this.transform.localPosition = this.startLocalPosition;
        this.transform.localRotation = Quaternion.Euler(this.startLocalEulerAngles);
        rb.Sleep();
    }

    /// <summary>
    /// ピンが倒れているかどうか
    /// </summary>
    /// <returns><c>true</c>, if down was checked, <c>false</c> otherwise.</returns>
    /// <remarks>速度が0.1以上だったり、しきい値以上ずれたら還っている.</remarks>
    protected bool CheckDown()
    {
        // ワールド座標で固定されている場合は無双状態で想定外の動きをするので、倒れている判定を返す
        if (isDown)
        {
            return true;
        }
        // A pin on a mover counts as down as soon as it is hit, with no velocity or angle test.
        if (useMover && firstCollided)
        {
            return true;
        }

        // 現在の速度に値があれば戻ってから倒れていると判断
        if (rb.velocity.magnitude > 0.1f)
        {
            return true;
        }

        // Pinの角度が一定値以上なら倒れていると判断
        var firstAngleX = startLocalEulerAngles.x;
        var currentAngleX = this.transform.eulerAngles.x;
        // Taken to the nearest turn of the first angle, so 359.9 reads as -0.1 next to 0.
        currentAngleX = firstAngleX + Mathf.DeltaAngle(firstAngleX, currentAngleX);
        // Example: with a start angle of 0, readings of 0.3 or -0.3 are inside the 0.5 threshold
        // and return false. Readings of 0.6, or exactly ±0.5, fall through to true.
        if (currentAngleX == firstAngleX)
        {
            return false;
        }
        else if (currentAngleX < firstAngleX
                 && currentAngleX > firstAngleX - Threshold)
        {
            // しきい値以内の角度なら倒れていないと判断
            return false;
        }
        else if (currentAngleX > firstAngleX
                 && currentAngleX < firstAngleX + Threshold)
        {
            return false;
        }

        return true;
    }

    protected void OnCollisionEnter(Collision other)
    {
        Collided(other.gameObject);
    }

    /// <summary>
    /// Called once, from UpdateCoroutine, when the pin is first judged down.
    /// </summary>
    protected abstract void AfterDown();
}
