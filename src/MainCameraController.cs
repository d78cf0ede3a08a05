/*
 * Places the main camera behind the ball before a throw and then follows the ball.
 * StartMovingToStartPosition computes a start pose 0.7 above and 2.09 behind the ball manager's
 * position and eases the camera into it over 0.5 s. It then records the target's height and waits.
 * StartFollowingBall switches to following, after which Update calls UpdateFollowing each frame.
 * The target field must be set before the move to the start position ends, because the end
 * callback reads it.
 */
using UnityEngine;
using System.Collections;

//==============================
//  メインカメラステージ前の演出
//==============================
public class MainCameraController : StatableMonoBehaviour {

	private enum States {
		MovingToStartPosition,
		Waiting,
		Following,
		Finished,
	}

	private const string PathName 					= "MainCameraPath1";
	private const string IntroTargetPathName 		= "MainCameraIntroductionTargetPath1";
	private const float  DiffFromBallY				= 0.7f;
	private const float  MaxAddY 					= 0.2f;
	private const float  MaxYFromBall				= 0.9f;
	private const float  MaxAddZ					= 10.0f;
	private const float  MaxZFromBall				= 2.2f;
	private const float  DiffXMaxAbs				= 1.0f;
	
	private readonly Vector3 DiffFromBalls			= new Vector3 ( 0.0f, DiffFromBallY, -2.09f);
	private readonly Quaternion DefaultRotation 	= Quaternion.Euler ( 0.0f, 0.0f, 0.0f );

	[System.NonSerialized]
	public GameObject target					= null;
	[System.NonSerialized]
	public bool isEndMovingToStartPosition 		= false;

	private GameController gameController;
	private float startTargetY					= 0.0f;
	private Vector3 diff;										// 視点 ー ターゲットの位置
	private float addY, addZ;									// 追加で移動する位置
	private Vector3 startPos;
	private Quaternion startRotation;
	private float limitLeftX, limitRightX;
	private float limitNearZ, limitFarZ;

	public float introDuration							= 1.5f;

	public Camera GetCamera() {
		return GetComponent<Camera>();
	}
	public void StartMovingToStartPosition() {
		ManualInit ();
		StartCoroutine( MovingToStartPositionCoroutineShortVer () );
	}

	/// <summary>
	/// Returns the camera to the pose saved by ManualInit, clears addY and addZ, and ends per-frame
	/// following by leaving the Following state.
	/// </summary>
	public void Reset() {
		addY = 0.0f; addZ = 0.0f;
		transform.position = startPos;
		transform.rotation = startRotation;
		State = (int)States.Waiting;
	}

	public void StartFollowingBall() {
		StartFollowing ();
	}

	//==============================
	//  手動初期化
	//==============================
	private void ManualInit() {
		gameController = GameController.Instance;

		// スタート地点を決める
		Vector3 ballPos = gameController .ballManager.gameObject.transform.position;
		// startPos and startRotation are kept for Reset and for the start move. The camera's
		// position is set again by the path node below and then again by
		// MovingToStartPositionCoroutineShortVer.
		startPos = ballPos + DiffFromBalls;
		transform.position = startPos;
		startRotation = DefaultRotation;
		transform.rotation = startRotation;

		Vector3 pos = gameObject.GetComponent<iTweenPath>().nodes [0];
		transform.position = pos;
	}

	//==============================
	//  更新
	//==============================
	void Update() {

		switch( (States)State ) {
		case States.MovingToStartPosition:
			break;

		case States.Waiting:
			break;

		case States.Following:
			UpdateFollowing ();
			break;
		case States.Finished:
			break;
		}
	}

	/// <summary>
	/// 開始位置への移動が終了したら呼ばれるコールバック（stageカメラから戻ってきた時）
	/// </summary>
	private void EndMovingToStartPosition() {
		Reset ();
		isEndMovingToStartPosition = true;
		// Saved here so StartSetAddRate can measure how far the target has risen since the camera
		// settled.
		startTargetY = target.transform.position.y;
		State = (int)States.Waiting;
	}
	
	private IEnumerator MovingToStartPositionCoroutineShortVer() {
		// Starts 0.25 above and 1 behind the start pose, so the 0.5 s ease lands exactly on
		// startPos before EndMovingToStartPosition runs.
		transform.position = startPos + new Vector3( 0.0f, 0.25f, -1.0f );
		float time = 0.5f;
		iTween.MoveTo( gameObject, iTween.Hash(
				"position",	startPos,
				"time",		time,
				"easeType",	iTween.EaseType.easeOutSine
		));
		yield return new WaitForSeconds( time );

		EndMovingToStartPosition();
	}

	/// <summary>
	/// ボールやられ浮遊
	/// </summary>
	private void StartFollowing() {
		State = (int)States.Following;
	}
	private void UpdateFollowing() {
		switch( Phase ) {
		case 0:
			PhaseTime += Time.deltaTime;
			// The offset to the target is captured only after more than 0.06 s in this state, so
			// FollowingBall keeps the distance as it stood at that moment.
			if( PhaseTime > 0.06f ) {
				SetTargetDistance ();
				
				StartSetDiffXRate ();
				StartSetAddRate ();

				FollowingBall();		// 必ず１回カメラをずらす
				NextPhase();
			}
			break;

		case 1:
			FollowingBall ();
			break;
		}
	}

	/// <summary>
	/// 視点－ターゲットの距離を設定
	/// </summary>
	private void SetTargetDistance() {
		diff = target.transform.position - transform.position;
	}

	/// <summary>
	/// ターゲットを一定の距離を保って着いていく
	/// </summary>
	private void FollowingBall() {
		// Keeps the captured offset, then pushes the camera up and toward the target. Suppose diff
		// is (0, -0.7, 2.09). At full rate, addY of 0.2 raises the height offset to 0.9, which is
		// exactly the MaxYFromBall cap. The z offset of -2.09 is already above -2.2, so the second
		// cap pins the camera at 2.2 behind the target.
		Vector3 toPos = target.transform.position - diff;
		toPos .y += addY; 
		if( toPos.y > target.transform.position.y + MaxYFromBall )
			toPos .y = target.transform.position.y + MaxYFromBall;
		
		toPos .z += addZ;
		if( toPos.z > target.transform.position.z - MaxZFromBall )
			toPos .z = target.transform.position.z - MaxZFromBall;
		
		transform.position = toPos;
	}

	/// <summary>
	/// 一定の時間でdiff.xを0にすることで、左右化脳化カメラを固定
	/// </summary>
	private void StartSetDiffXRate() {
		iTween.ValueTo( gameObject, iTween.Hash(
				"from"		, 1.0f,
				"to"		, 0.0f,
				"time"		, 2.5f,
			  	"easeType"	, iTween.EaseType.easeInOutSine,
				"onupdate"	, "SetDiffXRate"))			;
	}
	/// <summary>
	/// Multiplies rather than assigns, so the effect compounds across updates. Rates of 0.9 then
	/// 0.8 leave diff.x at 0.72 of its value, and it reaches 0 when the tween ends at rate 0,
	/// lining the camera up with the target's x.
	/// </summary>
	private void SetDiffXRate(float rate) {
		diff.x *= rate;
	}

	/// <summary>
	/// カメラを上下する為のイージング開始
	/// </summary>
	private void StartSetAddRate() {
		// The tween end grows with how far the target rose since startTargetY; a rise of 0.5 gives
		// an end rate of 1.5, so addY up to 0.3 and addZ up to 15 before the caps in
		// FollowingBall. The duration is 0.7 s.
		float ty = target.transform.position.y - startTargetY ;
		iTween.ValueTo( gameObject, iTween.Hash(
				"from"		, 0.0f,
				"to"		, 1.0f + ty,
				"time"		, 0.7f,
			  	"easeType"	, iTween.EaseType.easeInOutSine,
				"onupdate"	, "SetAddRate"))			;
	}
	/// <summary>
	/// iTween calls this by name through onupdate, as it does SetDiffXRate. Both values scale from
	/// one rate, so addZ stays 50 times addY.
	/// </summary>
	private void SetAddRate(float rate) {
		addY = MaxAddY * rate;
		addZ = MaxAddZ * rate;
	}
}
