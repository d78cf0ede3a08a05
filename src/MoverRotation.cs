/*
 * Rotates a mover's Models object at rotateToDegree per rotateToDuration seconds. It turns about y
 * for a merry-go-round and about z for the other two types. Update dispatches on the inherited
 * State. Once PhaseTime passes rotateToDuration, a PingPong mover reverses and snaps exactly to
 * the end angle it was heading for. A positive intervalTime then pauses it in Wait. The Ferris
 * wheel type also sets every unfinished carried gimmick back to its start world angle each frame,
 * so riders stay upright.
 */
using UnityEngine;

public class MoverRotation : MoverBase
{
    public enum RotationTypes
    {
        MerryGoRound,   // メリーゴーランド
        FerrisWheel,    // 観覧車
        JetCoasterRolling,   // ジェットコースター
    }

    public enum LoopTypes
    {
        Loop,
        PingPong,
    }

    private enum RotateAxis
    {
        Y,
        Z,
    }

    private enum States
    {
        Rotation,
        Wait,
    }

    public float rotateToDuration = 10f;
    public float intervalTime = 0.0f;
    public float rotateToDegree = 180.0f;

    public RotationTypes rotationType;
    public LoopTypes loopType;

    private float rotateSpeedBySec;
    private Vector3 startModelsWorldEulerAngles;
    private Vector3 rotateToWorldEulerAngles;
    /// <summary>
    /// Tracks which end a PingPong mover is heading for; it flips at each turnaround.
    /// </summary>
    private bool isPingPongReturnWay = false;

    protected override void Awake()
    {
        base.Awake();

        // Degrees per second: the defaults give 180 / 10 = 18. With rotateToDuration at 0, the
        // float division yields infinity.
        rotateSpeedBySec = rotateToDegree / rotateToDuration;

        // The world angles of Models at Awake, which are the start point for ping-pong.
        this.startModelsWorldEulerAngles = this.models.transform.rotation.eulerAngles;
        this.rotateToWorldEulerAngles = this.startModelsWorldEulerAngles;
        // The ping-pong end point is on the axis the type spins around: y, or z for the others.
        if (rotationType == RotationTypes.MerryGoRound)
        {
            this.rotateToWorldEulerAngles.y += rotateToDegree;
        }
        else
        {
            this.rotateToWorldEulerAngles.z += rotateToDegree;
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    void Update()
    {
        switch ((States)State)
        {
            case States.Rotation:
                switch (rotationType)
                {
                    case RotationTypes.MerryGoRound:
                        UpdateMerryGoRound();
                        break;

                    case RotationTypes.FerrisWheel:
                        UpdateFerrisWheel();
                        break;

                    case RotationTypes.JetCoasterRolling:
                        UpdateJetCoasterRolling();
                        break;

                    default:
                        break;
                }
                break;

            case States.Wait:
                UpdateWait();
                break;

            default:
                break;
        }
    }

    private void RotateCommon(RotateAxis axis)
    {
        // The angle is read back from eulerAngles every frame, which Unity returns in the 0 to 360
        // range.
        Vector3 rot = models.transform.rotation.eulerAngles;
        // Example: 18 degrees per second at 60 fps adds 0.3 degrees per frame.
        float eulerAnglesDegree = Time.deltaTime * rotateSpeedBySec;
        switch (axis)
        {
            case RotateAxis.Y:
                rot.y += eulerAnglesDegree;
                break;
            case RotateAxis.Z:
                rot.z += eulerAnglesDegree;
                break;
            default:
                break;
        }
        models.transform.rotation = Quaternion.Euler(rot);

        bool changeState = false;
        PhaseTime += Time.deltaTime;
        if (PhaseTime > rotateToDuration)
        {
            changeState = true;
        }

        if (changeState)
        {
            // At the turnaround, the direction flips and the angle is snapped to the end point, so
            // per-frame drift does not build up across trips.
            if (loopType == LoopTypes.PingPong)
            {
                rotateSpeedBySec *= -1;

                // On the outward trip (flag false) it snaps to rotateToWorldEulerAngles; on the
                // way back it snaps to the start angles.
                if (isPingPongReturnWay)
                {
                    models.transform.eulerAngles = this.startModelsWorldEulerAngles;
                }
                else
                {
                    models.transform.eulerAngles = this.rotateToWorldEulerAngles;
                }
                isPingPongReturnWay = !isPingPongReturnWay;

                State = (int)States.Rotation;
            }
            // Checked after the PingPong branch, so a positive interval sets Wait over the
            // Rotation set just above. In Loop mode, this is the only state change.
            if (intervalTime > 0)
            {
                State = (int)States.Wait;
            }
        }
    }

    private void UpdateMerryGoRound()
    {
        RotateCommon(RotateAxis.Y);
    }

    private void UpdateJetCoasterRolling()
    {
        RotateCommon(RotateAxis.Z);
    }

    /// <summary>
    /// The same z rotation and turnaround as RotateCommon, plus a pass that resets each carried
    /// gimmick's world rotation. Each gimmick keeps its start orientation while its position
    /// circles.
    /// </summary>
    private void UpdateFerrisWheel()
    {
        Vector3 rot = models.transform.rotation.eulerAngles;
        float eulerAnglesDegree = Time.deltaTime * rotateSpeedBySec;
        rot.z += eulerAnglesDegree;
        models.transform.rotation = Quaternion.Euler(rot);

        foreach (var gimmick in gimmickList)
        {
            if (!gimmick)
            {
                continue;
            }

            // Released gimmicks are left to physics.
            if (gimmick.finished)
            {
                continue;
            }

            gimmick.ResetWorldEulerAngles();
        }

        bool changeState = false;
        PhaseTime += Time.deltaTime;
        if (PhaseTime > rotateToDuration)
        {
            changeState = true;
        }

        if (changeState)
        {
            if (loopType == LoopTypes.PingPong)
            {
                rotateSpeedBySec *= -1;

                if (isPingPongReturnWay)
                {
                    models.transform.eulerAngles = this.startModelsWorldEulerAngles;
                }
                else
                {
                    models.transform.eulerAngles = this.rotateToWorldEulerAngles;
                }
                isPingPongReturnWay = !isPingPongReturnWay;

                State = (int)States.Rotation;
            }
            if (intervalTime > 0)
            {
                State = (int)States.Wait;
            }
        }
    }

    private void UpdateWait()
    {
        PhaseTime += Time.deltaTime;
        if (PhaseTime >= intervalTime)
        {
            State = (int)States.Rotation;
        }
    }
}
