/*
 * Shows each child of the sibling targets object in turn: the camera jumps to 2 units above and 5
 * behind a figure, looks at it, and drifts 0.8 sideways and 0.8 forward. A tap, or the end of the
 * drift, moves on to the next figure, and an empty queue sets the Finished state that IsFinished
 * reports. Start needs at least one child, because Peek on an empty queue throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ！HighCameraControllerをアタッチしない
/// </summary>
public class IntroductionFigureCameraController : StatableMonoBehaviour {
    private enum States {
        Moving,
        Finished
    }

    public float OneDuration = 0.8f;

    //スタート時に子オブジェクトのフィギュアをqueueにenqueueする。
    Queue<Transform> targetQueue = new Queue<Transform>();
    GameObject targets;
    Transform currentTarget;
    int changeCount;

    public bool IsFinished() {
        return State == (int)States.Finished;
    }

    void Start() {
        targets = gameObject.transform.parent.FindChild("Introduction Figure Camera Targets").gameObject;
        targets.SetActive(true);
        foreach (Transform o in targets.transform) {
            targetQueue.Enqueue(o);
        }
        // Peek does not remove the first figure, so the first Moving phase 0 dequeues that same
        // figure and starts its drift.
        Transform current = targetQueue.Peek();
        InitPosition(current);
        changeCount++;
    }

    void LateUpdate() {
        switch ((States)State) {
            case States.Moving:
                LateUpdateMoving();
                break;
            case States.Finished:
                break;
        }
    }

    void LateUpdateMoving() {
        switch (Phase) {
            case 0:
                //targetQueue.Countはいろんな場所から値を参照している。
                //全キャラクターを表示するまで
                if (targetQueue.Count > 0) {
                    Transform current = targetQueue.Dequeue();
                    ChangeTarget(current);
                    //phaseが1になる
                    NextPhase();
                } else {
                    State = (int)States.Finished;
                }
                break;
            case 1:
                //タップ待ちをphase1でやっている
                if (GameInput.IsBegan()) {
                    Phase = 0;
                }
                break;
        }
        // Looking at the target every frame keeps the figure centred while the tween moves the
        // camera.
        if (currentTarget) {
            //当たるはずのキャラクターを見る
            transform.LookAt(currentTarget);
        }
    }

    void InitPosition(Transform target) {
        currentTarget = target;

        Vector3 initPos = currentTarget.transform.position;
        initPos.y += 2f;
        initPos.z -= 5f;
        transform.position = initPos;
        //フィギュアを見るイメージ
        transform.LookAt(currentTarget);
    }

    void MoveToTargetAround() {
        Vector3 nextPos = transform.position;

        float moveX = 0.8f;
        float moveZ = 0.8f;
        //動きを変化させる
        //changeCountが奇数かどうか
        if ((changeCount % 2) == 1) {
            //左から回るか右から回るか
            moveX *= -1;
        }
        nextPos.x += moveX;
        nextPos.z += moveZ;

        //移動の始点と目標位置
        Vector3[] path = new Vector3[2];
        path[0] = transform.position;
        path[1] = nextPos;

        iTween.MoveTo(gameObject, iTween.Hash(
            "path", path,
            "time", OneDuration,//1回の移動で移動する時間
            "easeType", iTween.EaseType.linear,
            "oncomplete", "EndMoving",
            "oncompletetarget", gameObject
        ));
    }

    /// <summary>
    /// Called when the tween completes; returning to phase 0 advances to the next figure after
    /// OneDuration even without a tap.
    /// </summary>
    void EndMoving() {
        Phase = 0;
    }

    void ChangeTarget(Transform target) {
        // Any unfinished drift is stopped before the camera snaps to the next figure.
        iTween.Stop(gameObject);
        changeCount++;
        InitPosition(target);
        MoveToTargetAround();
    }
}
