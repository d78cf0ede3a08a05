/*
 * Moves a mover's Models object through the active children of a Targets object using iTween.
 * Awake builds posList in this order: the Models start position (or, instead, the first target
 * after moving Models onto it), then each target, then the first entry again to close the loop.
 * With isCurve, the whole list becomes one iTween path played with the chosen loop type. Otherwise
 * MoveToNextTarget tweens to one point at a time, and EndMoving, called by iTween when a leg
 * completes, starts the next one. targetType chooses between world and local coordinates.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoverToTargets : MoverBase
{
	public enum LoopTypes
	{
		Loop,			// ループして動く
		PingPong,		// 往復する
		Once,			// 1度のみ動く
	}

	public enum TargetTypes
	{
		WorldPosition,	// ワールド座標位置
		LocalPosition,	// ローカル座標位置
	}

	public float movingSpeed = 10.0f;		// 移動スピード
    public float intervalTime = 0.0f;       // 待機時間
    public bool isCurve = true;
    /// <summary>
    /// When false, Models jumps to the first target, and posList starts at that target instead of
    /// at the Models position.
    /// </summary>
    public bool useFirstModelPos = true;
    public iTween.EaseType easeType = iTween.EaseType.linear;

    public LoopTypes loopType;			// 動く種類
	public TargetTypes targetType;			// 指定方法

	private Transform targets;					// Target 情報
	private List<Transform> targetList = new List<Transform>();
	private List<Vector3> posList = new List<Vector3>();

	private int nextIndex;					// 次に向かうインデックス
	private Vector3[] curvePath;

	/// <summary>
	/// Set once a Once mover has queued its last leg, so EndMoving stops after it.
	/// </summary>
	private bool onceFinished = false;

    public void StartMoving()
    {
        if (!targets)
        {
            return;
        }

        if (isCurve)
        {
            MoveByPath();
        }
        else
        {
            MoveToNextTarget();
        }
    }

    protected override void Awake()
    {
        base.Awake();

        InitPosList();

        if (!targets)
        {
            return;
        }

        if (isCurve)
        {
            curvePath = posList.ToArray();
        }
    }

    private void InitPosList()
    {
        // Looks for a direct child named Targets; without one, the mover stays still.
        targets = this.transform.FindChild("Targets");
        if (!targets)
        {
            Debug.Log("Mover No Targets");
            return;
        }

        foreach (Transform child in targets)
        {
            if (child.gameObject.activeSelf)
            {
                targetList.Add(child);
            }
        }

        if (useFirstModelPos)
        {
            if (targetType == TargetTypes.WorldPosition)
            {
                posList.Add(models.transform.position);
            }
            else
            {
                posList.Add(models.transform.localPosition);
            }
        }
        else
        {
            if (targetType == TargetTypes.WorldPosition)
            {
                // Needs at least one active target, since targetList[0] is read here.
                models.transform.position = targetList[0].transform.position;
            }
            else
            {
                models.transform.localPosition = targetList[0].transform.localPosition;
            }
        }

        foreach (Transform target in targetList)
        {
            if (targetType == TargetTypes.WorldPosition)
            {
                posList.Add(target.transform.position);
            }
            else
            {
                posList.Add(target.transform.localPosition);
            }
        }

        // Example: Models at A with targets B and C gives A, B, C, A.
        posList.Add(posList[0]);
    }

    protected override void Start()
	{
		base.Start();

        if (!targets)
        {
            return;
        }

		StartMoving();
	}

    void MoveByPath()
    {
        // Maps the loop type to iTween's loop type names. Once becomes none, so the path runs a
        // single time.
        string loopString = string.Empty;
        switch (loopType)
        {
            case MoverToTargets.LoopTypes.Loop:
                loopString = "loop";
                break;

            case MoverToTargets.LoopTypes.PingPong:
                loopString = "pingPong";
                break;

            case MoverToTargets.LoopTypes.Once:
                loopString = "none";
                break;

            default:
                break;
        }
        var islocal = false;
        if (targetType == TargetTypes.LocalPosition)
        {
            islocal = true;
        }
        iTween.MoveTo(
            models,
            iTween.Hash(
                "islocal", islocal,
                "path", curvePath,
                "speed", movingSpeed,
                "delay", intervalTime,
                "easeType", easeType,
                "loopType", loopString
            )
        );
    }

    void MoveToNextTarget()
    {
        // posList[0] is always where Models already is, so the very first leg has zero length and
        // only waits intervalTime.
        var pos = posList[nextIndex];
        var islocal = false;
        if (targetType == TargetTypes.LocalPosition)
        {
            islocal = true;
        }
        // Each leg waits intervalTime before moving, and iTween calls EndMoving on this object
        // when the leg finishes.
        iTween.MoveTo(
            models,
            iTween.Hash(
                "islocal", islocal,
                "position", pos,
                "speed", movingSpeed,
                "delay", intervalTime,
                "easeType", easeType,
                "oncomplete", "EndMoving",
                "oncompleteTarget", this.gameObject
            )
        );

        nextIndex++;
        if (nextIndex > posList.Count - 1)
        {
            // 順序逆転させる
            if (loopType == LoopTypes.PingPong)
            {
                // Reversing in place makes the next pass walk the same points backwards. After
                // wrapping, index 0 is the point just reached in every mode, so the next leg has
                // zero length and acts as a pause.
                posList.Reverse();
            }
            else if (loopType == LoopTypes.Once)
            {
                onceFinished = true;
            }
            nextIndex = 0;
        }
    }

    void EndMoving()
    {
        iTween.Stop(models);

        if (onceFinished)
        {
            return;
        }

        MoveToNextTarget();
    }
}
