/*
 * Drives one throwable ball through a waiting state and a moving state, held in the inherited
 * State value. ManualInit must run first, because it caches the Rigidbody, the GameController and
 * the drag helper that the other methods use. While waiting, Update keeps the body asleep and,
 * when slide is enabled, lets a touch drag the ball or warp it sideways. PreThrowBall,
 * UpdateTouchMaxAverageSpeed and PostThrowBall then turn the release point and the last swipe
 * speed into a horizontal impulse and switch to moving. While moving, FixedUpdate damps upward
 * velocity and adds an extra downward push whenever the ball is off the ground, and the first hit
 * on a Pin is reported once per reset.
 */
using UnityEngine;

/// <summary>
/// ボールオブジェクトにアタッチする。
/// </summary>
public class BallController : StatableMonoBehaviour {
    private enum States {
        Waiting,
        Moving
    };

    /// <summary>
    /// Upper limit on the touch meter's average y velocity; at or above it, UpdateSlide leaves the
    /// ball where it is.
    /// </summary>
    private const float MaxSlideBallVelocityY = 300f;
    public const float RecordDuration = 0.05f;
    /// <summary>
    /// Ground-contact thresholds for LimitVelocity: a round ball counts as grounded within 0.001
    /// units of the surface and a polyhedron within 0.1. The polyhedron value is also the radius of
    /// the downward sphere cast.
    /// </summary>
    private const float JumpJudgeHeight = 0.001f;
    private const float JumpJudgeHeightPolyhedron = 0.1f;


    [System.NonSerialized]
    public bool isDragging;
    /// <summary>
    /// ネームテキストオブジェクト
    /// </summary>
    [System.NonSerialized]
    public GameObject nameText;
    [System.NonSerialized]
    public bool enableSlide;
    /// <summary>
    /// Set by the first collision with a Pin-tagged object and cleared only by ResetBall, so each
    /// throw reports at most one first hit.
    /// </summary>
    public bool firstCollided { get; private set; }

	//インスタンスが生成されたらVector3型のmovingTargetVec3がzeroベクトルで生成される
    private Vector3 movingTargetVec3 = Vector3.zero;
    //球に加える下向きの力
    private readonly Vector3 DownForce = new Vector3(0f, -39.24f, 0f);
    //多面体のボールに加える下向きの力
    private readonly Vector3 DownForcePolyhedron = new Vector3(0f, -19.62f, 0f);

    //インスペクターで設定するボールタイプ
    public Consts.BallTypes ballType;
    //保留中のボールの見た目
    public Sprite remainBallSprite;

    /// <summary>
    /// Cached in ManualInit and null until it runs, like the other component references below.
    /// </summary>
    private Rigidbody rb;
    /// <summary>
    /// Recorded by SetStartPosition after BallManager has placed its children; ResetBall respawns
    /// the ball here and MovedDistance measures from it.
    /// </summary>
    private Vector3 startPosition;
    private Vector3 startAngle;
    //ゲームコントローラー
    private GameController gameController;
    private BallExplosive explosive;
    private DragMove dragMove;
    /// <summary>
    /// Screen position of the ball at PreThrowBall; it is the first point of the fallback swipe
    /// line in RecordMovingTargetVec3ByHorizontalLine.
    /// </summary>
    private Vector2 touchStartPosition;
    /// <summary>
    /// Screen point where the finger was released; the camera ray for the throw target starts from
    /// it.
    /// </summary>
    private Vector2 touchEndPosition;
    //投げるスタートから最初に取った速度
    private Vector2 maxTouchAverageSpeedFirst;
    //これまでに記録された最も大きい速度
    private Vector2 maxTouchAverageSpeedBest;
    /// <summary>
    /// Speed given to PostThrowBall at release; it is the only speed that sets the size of the
    /// impulse.
    /// </summary>
    private Vector2 touchSpeedLast;
    //投げる方向
    private Vector3 throwDirection;
    //カメラから放射状にレーザーのようなものをボールに向ける
    private int ballLayerMask;
    //ドラッグに関する判定。0->ドラッグ開始時にタッチした座標がボールと衝突しているかどうか、1->オブジェクト移動の追従
    private int dragJudgePhase;

    //スワイプ速度はこの範囲に収める
    public static float MinSwipeMagnitude = 300.0f;
    /// <summary>
    /// Swipe speeds are clamped to 300..4000 and mapped linearly onto impulses of 600..2500 in
    /// ThrowBallJust.
    /// </summary>
    public static float MaxSwipeMagnitude = 4000.0f;
    //加える力（インパルスの大きさ）
    public static float MinImpulse = 600f;
    public static float MaxImpulse = 2500f;

    public void ManualInit() {
        rb = GetComponent<Rigidbody>();
        dragMove = gameObject.AddComponent<DragMove>();
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        startAngle = transform.eulerAngles;
        explosive = GetComponent<BallExplosive>();

        const string layerName = "Ball";
        ballLayerMask = LayerMask.GetMask(layerName);
        //ボールは動かない状態にしておく。
        rb.Sleep();

        // Starts in Waiting, so Update keeps the ball asleep until a throw.
        State = (int)States.Waiting;
    }

    public void SetStartPosition() {
        startPosition = transform.position;
    }

    /// <summary>
    /// Stores the ball's current screen position and seeds both the first and the best swipe speed
    /// with the opening sample, ahead of UpdateTouchMaxAverageSpeed and PostThrowBall.
    /// </summary>
    public void PreThrowBall(Vector2 speed) {
        touchStartPosition = gameController.cameraManager.currentCamera.WorldToScreenPoint(transform.position);
        maxTouchAverageSpeedFirst = speed;
        maxTouchAverageSpeedBest = maxTouchAverageSpeedFirst;
    }

    public void UpdateTouchMaxAverageSpeed(Vector2 speed) {
        // Keeps only the sample with the largest magnitude; a tie keeps the earlier one.
        if (speed.magnitude > maxTouchAverageSpeedBest.magnitude) {
            maxTouchAverageSpeedBest = speed;
        }
    }

    /// <summary>
    /// ThrowBallJust reads touchSpeedLast and touchEndPosition, so both are assigned before it
    /// runs. Gravity and the Moving state follow, so FixedUpdate starts its velocity handling only
    /// after the impulse has been applied.
    /// </summary>
    public void PostThrowBall(Vector2 speed, Vector2 touchEndPos) {

		//SE
	    GameSound.SeBall();

		//指を離した時の最終速度
        touchSpeedLast = speed;
        touchEndPosition = touchEndPos;
		//指を離した時にボールを投げる処理。
        ThrowBallJust();
        rb.useGravity = true;
        State = (int)States.Moving;
    }

    public void CurveBall(Vector2 velocity) {
        // Turns sideways swipe speed into a continuous force at a quarter of its x value; for
        // example, a velocity.x of 800 gives a force of 200 along x, with no y or z part.
        Vector3 force = new Vector3(velocity.x / 4.0f, 0f, 0f);
        rb.AddForce(force);
    }

	/// <summary>
	/// 移動した距離を返す。
	/// </summary>
	/// <returns>The distance.</returns>
    public Vector3 MovedDistance() {
        // Returns an offset vector, not a length, so callers pick the magnitude or a single axis
        // themselves.
        return transform.position - startPosition;
    }

    public bool IsWeak() {
        // Compares current speed with a threshold kept on GameController; a speed exactly on the
        // threshold does not count as weak, and the same holds for IsStopped.
        if (rb.velocity.magnitude < GameController.BallWeakDetectMagnitude) {
            return true;
        }
        return false;
    }

    public bool IsStopped() {
        if (rb.velocity.magnitude < GameController.BallStopDetectMagnitude) {
            return true;
        }
        return false;
    }

    public void ShowNameText() {
        if (nameText) {
            nameText.SetActive(true);
        }
    }

    public void HideNameText() {
        if (nameText) {
            nameText.SetActive(false);
        }
    }

    /// <summary>
    /// Respawns at the recorded start, clears the first-pin flag and, for explosive balls, restarts
    /// the fuse from full time; BallExplosive.Reset also reactivates the object. The ball ends
    /// asleep in Waiting.
    /// </summary>
    public void ResetBall() {
        CommonFuncs.Respawn(gameObject, startPosition, startAngle);
        firstCollided = false;
        if (explosive) {
            explosive.Reset();
            explosive.StartCountDown();
        }
        rb.Sleep();
        State = (int)States.Waiting;
    }

    public void Sleep() {
        rb.Sleep();
    }

    /// <summary>
    /// The name label is a separate object, so it is destroyed together with the ball.
    /// </summary>
    void OnDestroy() {
        if (nameText) {
            Destroy(nameText);
        }
    }

    /// <summary>
    /// Only the Moving state does work on physics steps.
    /// </summary>
    void FixedUpdate() {
		//ボールの状態に応じて処理を変える。
        switch ((States)State) {
            case States.Waiting:
                break;
            case States.Moving:
                //ボールが着地しているかどうかで値を変える。
                LimitVelocity();
                break;
        }
    }

    void Update() {
        switch ((States)State) {
            case States.Waiting:
				//動かせるかの判定。
                if (enableSlide) {
                    UpdateDrag();
                }
				//待機中はゆらゆら揺れているだけ。
				//なので、このまま止めておく。
                Sleep();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Two-phase drag: phase 0 waits for a touch to begin on screen, and phase 1 follows that touch
    /// until it ends.
    /// </summary>
    private void UpdateDrag() {
        switch (dragJudgePhase) {
            case 0:
                //タッチされていない場合はどこも更新する必要がない。
                if (GameInput.IsBegan() && GameInput.IsInScreen()) {
                    Ray ray = gameController.cameraManager.currentCamera.ScreenPointToRay(GameInput.TouchedPosition);
                    RaycastHit ray_hit_info;
                    // The ray reaches 1000 units and tests only the Ball layer, so any ball on
                    // that layer under the finger starts the drag. A touch that hits no ball warps
                    // this ball to the finger instead.
                    if (Physics.Raycast(ray, out ray_hit_info, 1000, ballLayerMask)) {
                        //ray.originからボールへ向かって飛ばしたレーザーのようなもの、が
                        //ボールと衝突している
                        isDragging = true;
                        dragJudgePhase = 1;
                        dragMove.DragStart();
                    } else {
                        UpdateBallWarp();
                    }
                }
                break;
            case 1:
                //タッチ座標に追従する
                if (GameInput.IsTouching() && GameInput.IsInScreen() && GameInput.TouchedPosition.y < Screen.height * 0.8f) {
                    isDragging = true;
                    UpdateSlide();
                } else {
                    isDragging = false;
                    // Returning to phase 0 makes the next touch go through the ball hit test
                    // again.
                    dragJudgePhase = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Projects the touch at the ball's own screen depth, so ScreenToWorldPoint lands on the plane
    /// through the ball, and only the resulting x is kept.
    /// </summary>
    private void UpdateBallWarp() {
        Camera camera = gameController.cameraManager.currentCamera;
        Vector3 myPos = transform.position;
        Vector3 myScreenPos = camera.WorldToScreenPoint(myPos);
        Vector3 mouseScreenPos = new Vector3(GameInput.TouchedPosition.x, GameInput.TouchedPosition.y, myScreenPos.z);
        Vector3 newWorldPos =
            camera.ScreenToWorldPoint(mouseScreenPos);
        //y,zは固定。
        myPos.x = newWorldPos.x;
        transform.position = myPos;
    }

    private void UpdateSlide() {
        //速度が大きすぎる場合は、横移動はキャンセルしたい。
        if (gameController.touchSpeedMeter.AverageVelocity.y < MaxSlideBallVelocityY) {
            //ボールのx軸を変更する。
            dragMove.UpdateX();
        }
    }

    /// <summary>
    /// Finds the world point under the release by casting a ray from the current camera through
    /// touchEndPosition against a horizontal floor at the parent's height.
    /// </summary>
    void RecordMovingTargetVec3() {
        Camera camera = gameController.cameraManager.currentCamera;
        Ray ray = camera.ScreenPointToRay(touchEndPosition);
        CommonRaycast myRaycast = new CommonRaycast();
        //比較元となるy軸を取得している。
        float floorHeight = transform.parent.transform.position.y;
        //床との衝突を判定している
        bool isHit = myRaycast.CheckHitFloor(floorHeight, ray);
        if (isHit) {
			//カメラからのレイと床との衝突判定で、交点が取れた場合
            movingTargetVec3 = myRaycast.intersectPosition;
        } else {
			//カメラからのレイと床との衝突判定で、交点が取れなかった場合
            RecordMovingTargetVec3ByHorizontalLine();
        }
    }

    /// <summary>
    /// Fallback for a release ray that misses the floor. It takes the screen height of a point 100
    /// units beyond the ball along z, finds where the line from touchStartPosition to
    /// touchEndPosition crosses that height, and casts again from that point. If this ray also
    /// misses, only a log line is written and movingTargetVec3 keeps its earlier value.
    /// </summary>
    void RecordMovingTargetVec3ByHorizontalLine() {
        Camera camera = gameController.cameraManager.currentCamera;
        Vector2 firstPoint = touchStartPosition;
        Vector2 secondPoint = touchEndPosition;
        Vector3 farPoint = transform.position;
        farPoint.z += 100f;
        Vector3 farScreenPos = camera.WorldToScreenPoint(farPoint);
        //ボールの奥の地点のスクリーン座標からyの値を取る。
        float y = farScreenPos.y;
        //start地点の画面座標(firstPoint)とend地点の画面座標(secondPoint)を通る直線上の画面座標のx値を算出する。
        float x = CommonFuncs.GetXFromTwoPointAndY(firstPoint, secondPoint, y);
        Vector2 neoEndTouchPos = new Vector2(x, y);
        Ray ray = camera.ScreenPointToRay(neoEndTouchPos);
        //カメラ座標から最大探索距離までの間に、地面と衝突しているかどうかを判定している
        CommonRaycast myRaycast = new CommonRaycast();
        float floorHeight = transform.parent.transform.position.y;
        bool isHit = myRaycast.CheckHitFloor(floorHeight, ray);
        if (isHit) {
            movingTargetVec3 = myRaycast.intersectPosition;
        } else {
            Debug.Log("RecordMovingTargetVec3ByHorizontalLine error!");
        }
    }

    /// <summary>
    /// Flattening the target to the ball's height makes the direction horizontal. A target straight
    /// above or below the ball leaves a zero vector, which normalizes to zero and so gives no push.
    /// </summary>
    void CalcThrowDirection() {
        //ボールの座標の高さは固定。
        movingTargetVec3.y = transform.position.y;
        //ボールの座標と、指を離した時の座標の差から方向ベクトルを算出する。
        Vector3 movingVector = movingTargetVec3 - transform.position;
        //正規化して向きベクトルにする。
        throwDirection = movingVector.normalized;
    }

    void DrawDebugLine(Vector3 pos1, Vector3 pos2) {
    }

    void DrawDebugLineYellow(Vector3 pos1, Vector3 pos2) {
    }

    /// <summary>
    /// The order is needed: target first, then direction, then size. Example: a release speed of
    /// 2150 gives a ratio of (2150-300)/(4000-300) = 0.5 and an impulse of 600+1900×0.5 = 1550. Any
    /// speed below 300 gives 600, and any speed above 4000 gives 2500.
    /// </summary>
    void ThrowBallJust() {
        //指を離した時の目標座標を記録する。
        RecordMovingTargetVec3();
        //指を離した時のスクリーン上の座標と、カメラを基点としたレイキャストから算出する。
        CalcThrowDirection();
        //速度制限から力を算出する。
        float swipeMagnitude = Mathf.Min(Mathf.Max(touchSpeedLast.magnitude, MinSwipeMagnitude), MaxSwipeMagnitude);

        float magRatio = (swipeMagnitude - MinSwipeMagnitude) / (MaxSwipeMagnitude - MinSwipeMagnitude);

		//振りの長さから力を決定している
        float impulse = MinImpulse + (MaxImpulse - MinImpulse) * magRatio;

		//ボールを飛ばす方向と力を算出し、加える
        Vector3 force = new Vector3(throwDirection.x * impulse, 0f, Mathf.Abs(throwDirection.z * impulse));
        rb.AddForce(force, ForceMode.Impulse);
    }

	/// <summary>
	/// ボールが着地しているかどうかで、力の分散させ方を変える。
	/// </summary>
    private void LimitVelocity() {
		//currentBallが着地したと判定するために必要。
		//地表からの距離が閾値以内だったら着地したと判定する。
        float heightAboveGround = 0f;
        float jumpJudgeHeight = JumpJudgeHeightPolyhedron;

		//ボールが着地しているかどうかを判定している
		//すぐ下にボールが入るRayを飛ばして、着地寸前であるかどうかを判定しています。
        RaycastHit ray_hit_info;
        var down = new Vector3(0, -1, 0);
        // lossyScale.y is treated as the ball's diameter, so half of it is subtracted from the
        // cast distance to get the gap below the ball.
        float radius = transform.lossyScale.y;
        // Sweeps a 0.1-radius sphere straight down for up to 200 units; when nothing is hit, the
        // ball is handled as airborne.
        if (Physics.SphereCast(transform.position, jumpJudgeHeight, down, out ray_hit_info, 200)) {
            heightAboveGround = (ray_hit_info.distance - radius / 2.0f);
            float height = JumpJudgeHeight;
            if (ballType == Consts.BallTypes.Polyhedron) {
                height = JumpJudgeHeightPolyhedron;
            }

            // The ball counts as grounded when the gap is at most the threshold. Example: a gap of
            // 0.05 is grounded for a polyhedron (limit 0.1) but airborne for a round ball (limit
            // 0.001).
            if (heightAboveGround > height) {
				//currentBallが着地していない時、空を飛んでいる時は、重力のみを与えれば良い。
                LimitVelocityY();
                AddGravity();
            } else {
				//もうボールが着地しているから、今強制的にrb.velocity.yを設定してしまうと、ボールから床への反発力が働かなくなってしまう。
				//着地している時は反発させてあげなければならないので、ここでは何も処理をしない。
            }
        } else {
            LimitVelocityY();
            AddGravity();
        }
    }

	/// <summary>
	/// y軸のvelocityを抑制する処理。
	/// </summary>
    private void LimitVelocityY() {
        // Only upward motion is damped. The factor is min(0.1, 0.1·y): y 5 becomes 0.5, and y 0.5
        // is multiplied by 0.05 to become 0.025.
        if (rb.velocity.y > 0) {
            Vector3 neoVelocity = rb.velocity;
			//デフォルトは1.5だったが、0.1に設定してみた。
            neoVelocity.y *= Mathf.Min(0.1f, neoVelocity.y * 0.1f);
            rb.velocity = neoVelocity;
        }
    }

    /// <summary>
    /// Applied as an impulse on every airborne physics step, on top of the gravity turned on in
    /// PostThrowBall; a polyhedron gets half the push of a round ball.
    /// </summary>
    private void AddGravity() {
        if (ballType == Consts.BallTypes.Polyhedron) {
            rb.AddForce(DownForcePolyhedron, ForceMode.Impulse);
        } else {
            rb.AddForce(DownForce, ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Ignores every collision after the first Pin hit and every object not tagged Pin, so
    /// GameController is told once per reset.
    /// </summary>
    void OnCollisionEnter(Collision other) {
        if (firstCollided) {
			return;
		}
        if (other.gameObject.tag != "Pin") {
			return;
		}
        firstCollided = true;
        gameController.BallFirstCollidedToPin();
    }
}
