/*
 * Moves the high camera from its recorded start toward the current ball or along a preset path,
 * using one of three routes chosen in the inspector, while LateUpdate turns it toward the ball or
 * a fixed target. StartMoving snaps back to the start pose and starts ZoomCoroutine, which reads
 * the ball, starts the tween, and after ten seconds stops it and drops the ball. Reset ends that
 * coroutine and any tween and restores the start pose. The custom route and look-at target come
 * from sibling objects found in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ハイカメラをアタッチ
/// </summary>
public class HighCameraController : MonoBehaviour {
    [SerializeField]
    private MoveToTargetTypes moveToTargetType;
    /// <summary>
    /// BallTmpStraight makes one move to a point near the ball; BallTmpCurve follows a four-point
    /// path that bows sideways; Custom follows the path built from the active child targets.
    /// </summary>
    enum MoveToTargetTypes {
        BallTmpCurve,
        BallTmpStraight,
        Custom
    }
    [SerializeField]
    private LookAtTargetTypes lookAtTargetType;
    /// <summary>
    /// BallUpdate only turns the camera while ball is set, that is, from the start of ZoomCoroutine
    /// until it ends or Reset runs.
    /// </summary>
    enum LookAtTargetTypes {
        BallUpdate,
        Custom,
        None
    }
    [SerializeField]
    [Header("---Common---")]
    private float movingSpeed = 20f;
    [SerializeField]
    private float intervalTime;
    [SerializeField]
    private iTween.EaseType easeType = iTween.EaseType.easeInOutSine;
    [SerializeField]
    [Header("---Mergine---")]
    private float addXFromBall = 10f;
    /// <summary>
    /// 目的地を決めるときにballのObjectを元にする時に、y座標は何m以上をセットするか決めることができる
    /// </summary>
    [SerializeField]
    private float addYFromBall = 2f;
    /// <summary>
    /// 目的地を決めるときにballのObjectを元にする時に、z座標は何m以上をセットするか決めることができる
    /// </summary>
    [SerializeField]
    private float addZFromBall = 5f;


    /// <summary>
    /// Start pose captured in Awake; StartMoving and Reset both return here.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// カメラの円スライド方式で目を真上から見下げるようなポジションに移動させる時にballObjectに関する情報が入る。
    /// </summary>
    private GameObject ball;
    private GameObject customLookAtTarget;
    /// <summary>
    /// カスタム移動の経路。アクティブな子ターゲットの位置から作る。（インスペクターでは設定しません）
    /// </summary>
    private Vector3[] curvePath;
    private Quaternion startRotation;
    private Coroutine zoomCoroutine;

	public void StartMoving() {
        //必ず初期化の動作を1行目に持ってくる。
        transform.position = startPos;
        transform.rotation = startRotation;
        // Kept so that Reset can stop this run.
        zoomCoroutine = StartCoroutine(ZoomCoroutine());
    }

    public void Reset() {
        // Stops the running ZoomCoroutine, so its end cannot cut a later move short.
        if (zoomCoroutine != null) {
            StopCoroutine(zoomCoroutine);
        }
        iTween.Stop(gameObject);
        transform.position = startPos;
        transform.rotation = startRotation;
        // Clearing ball also stops the BallUpdate look-at.
        ball = null;
    }

    void Awake() {
        startPos = transform.position;
        startRotation = transform.rotation;

        Transform lookAtTarget = transform.parent.FindChild("High Camera Custom LookAt Target");
        if (lookAtTarget) {
            customLookAtTarget = lookAtTarget.gameObject;
        }
        Transform moveToTargets = transform.parent.FindChild("High Camera Custom MoveTo Targets");
        if (moveToTargets) {
            CreatePath(moveToTargets);
        }
    }

    /// <summary>
    /// Takes only active children, in hierarchy order, so switching a child off removes its point
    /// from the route.
    /// </summary>
    void CreatePath(Transform targets) {
        List<Transform> filteredTargets = new List<Transform>();
        foreach (Transform t in targets) {
            if (t.gameObject.activeSelf) {
                filteredTargets.Add(t);
            }
        }
        List<Vector3> result = new List<Vector3>();
        foreach (Transform p in filteredTargets) {
            result.Add(p.position);
        }
        curvePath = result.ToArray();
    }

	/// <summary>
	/// Runs every frame whether or not the camera is moving; a missing target leaves the rotation
	/// unchanged.
	/// </summary>
	void LateUpdate() {
        switch (lookAtTargetType) {
            case LookAtTargetTypes.None:
                break;
            case LookAtTargetTypes.BallUpdate:
                if (ball) {
                    //ballObjectを常に見るように
                    transform.LookAt(ball.transform);
                }
			    break;
		    case LookAtTargetTypes.Custom:
			    if (customLookAtTarget) {
				    transform.LookAt(customLookAtTarget.transform);
			    }
			    break;
            default:
                break;
        }
	}

	IEnumerator ZoomCoroutine() {
        // Read once at start; a later change of the current ball does not retarget this run.
        ball = GameController.Instance.ballManager.currentBall;

        switch (moveToTargetType) {
		    case MoveToTargetTypes.BallTmpStraight:
			    {
				    Vector3 heading = (ball.transform.position - transform.position).normalized;
				    float distance = Vector3.Distance(transform.position, ball.transform.position);
				    //自分から見たballのある方角を単位ベクトル化して、ballとの距離を掛け合わせると、ボールの地点のベクトルを算出することができる。
				    //ただし、基点が自分(このカメラ自身)を基点としたベクトルなので、位置ベクトルでは表せない。
				    //今のカメラのpositionを足して、基点の位置を変更するとボールの位置ベクトルをカメラ座標を基点して求めることができる。
				    Vector3 moveToTargetPos = transform.position + heading * distance;
				    //カメラが地表に埋もれてしまいそうな時は、カメラがめり込まないような処理
				    if (moveToTargetPos.y < 0f) {
					    moveToTargetPos.y = 0f;
				    }
				    // Applied after the clamp: a ball at y -0.5 gives a camera y of 0+2 = 2 with
				    // the defaults.
				    moveToTargetPos.y += addYFromBall;
				    moveToTargetPos.z += addZFromBall;

                    iTween.MoveTo(gameObject,
                            iTween.Hash("position", moveToTargetPos,
                                        //姿勢と移動速度の両方を変更するメゾットなのでspeedとしている。
                                        "speed", movingSpeed,
                                        "delay", intervalTime,
                                        "easeType", easeType,
                                        "loopType", "none"));
			    }
			    break;
		    case MoveToTargetTypes.BallTmpCurve:
                //カメラ現在の座標から、ボールの座標まで直線で結ぶ処理
                //1/4 , 2/4, 3/4, ballPositionBaseにカメラ座標を移動させる
                Vector3 headingToBall = (ball.transform.position - transform.position).normalized;
                float distanceToBall = Vector3.Distance(transform.position, ball.transform.position);
                // As in the straight case, this works out to the ball's own position before the
                // offsets are added.
                Vector3 ballPositionBase = transform.position + headingToBall * distanceToBall;
                //カメラが地表に埋もれてしまいそうな時は、カメラがめり込まないような処理
                if (ballPositionBase.y < 0f) {
                    ballPositionBase.y = 0f;
                }
                //カメラの座標をボールの止まっている座標には移動させない
                ballPositionBase.y += addYFromBall;
                ballPositionBase.z += addZFromBall;
                //今どの程度進んでいるか把握するメソッドがないので、パスを4等分して、移動している。
                Vector3 stagingVec1 = (ballPositionBase - transform.position) / 4f;
                Vector3 stagingPos1 = transform.position + stagingVec1;
                Vector3 stagingVec2 = (ballPositionBase - transform.position) * 2 / 4f;
                Vector3 stagingPos2 = transform.position + stagingVec2;
                Vector3 stagingVec3 = (ballPositionBase - transform.position) * 3 / 4f;
                Vector3 stagingPos3 = transform.position + stagingVec3;

                //ボールのx座標によって経路を左右にずらす。
                if (ball.transform.position.x < 0f) {
                    stagingPos1.x -= addXFromBall * (1f / 3);
                    stagingPos2.x -= addXFromBall * (2f / 3);
                    stagingPos3.x -= addXFromBall * (3f / 3);
                    ballPositionBase.x -= addXFromBall * (2.5f / 3);
                } else {
                    stagingPos1.x += addXFromBall * (1f / 3);
                    stagingPos2.x += addXFromBall * (2f / 3);
                    stagingPos3.x += addXFromBall * (3f / 3);
                    ballPositionBase.x += addXFromBall * (2.5f / 3);
                }

                Vector3[] path = { stagingPos1, stagingPos2, stagingPos3, ballPositionBase };

                iTween.MoveTo(gameObject, iTween.Hash(
                        //姿勢と移動速度の両方を変更するメゾットなのでspeedとしている。
                        "path", path,
                        "speed", movingSpeed,
                        "delay", intervalTime,
                        "easeType", easeType,
                            "loopType", "none"));
                break;
            case MoveToTargetTypes.Custom:
                iTween.MoveTo(gameObject, iTween.Hash(
                    "path", curvePath,
                    "speed", movingSpeed,
                    "delay", intervalTime,
                    "easeType", easeType,
                        "loopType", "none"));
                break;
        }

        // The wait is a fixed ten seconds whether or not the tween has finished, and the stop
        // below ends any route still running.
        yield return new WaitForSeconds(10.0f);

        ball = null;
        iTween.Stop(gameObject);
	}
}
