/*
 * Turns editor mouse input, or the first touch on a device, into one touch state that any code can
 * read through static members. Update rewrites the phase, touch count and positions each frame, so
 * readers see the current frame's state. The statics all read the singleton Instance, so they need
 * a live instance. Start measures the side bands once; IsInScreen uses them to test the touch x
 * coordinate, and the Fixed properties rescale positions to a 640-wide layout.
 */
using UnityEngine;

/// <summary>
/// ゲームクリエイターズCボールの入力コンポーネント
/// シングルトン。いつでもどこでも呼び出せる。
/// </summary>
public class GameInput : SingletonMonoBehaviour<GameInput> {

	/// <summary>
	/// Width in pixels of one side band left over when the screen is wider than 9:16. It is set
	/// once in Start and is negative when the screen is narrower.
	/// </summary>
	public static float blackBandSize=0;		// 画面サイズの合わせられてない余りが黒帯になるので、黒帯のサイズ。スマフォインストールしないとわからないw

	/// <summary>
	/// ゲーム部分内での、タッチ状態enum。Unity標準に近い。
	/// </summary>
	public enum GameTouchPhase {
		None,
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}
	private int touchCount;				// タッチされている数
	private GameTouchPhase phase;		// タッチステータス
	private Vector2 touchedPosition;	// タッチされて場所
	private Vector2 prePosition;		// 前回のタッチされて場所
	/// <summary>
	/// Holds the fingerId of the first touch from the previous frame, not a count. Only the device
	/// path reads it.
	/// </summary>
	private int preTouchFingerId;		// 前回の指の数
	private Vector2 beganPosition;		// タッチし始めの位置
	private Vector2 endPosition;		// 離された場所

	/// <summary>
	/// Checks only the x coordinate of the last stored touch. With a 60-pixel band on a 1200-pixel
	/// screen, x must lie within 60..1140.
	/// </summary>
	public static bool IsInScreen() {
		float x = SingletonMonoBehaviour<GameInput>.Instance.touchedPosition.x;
		if (x < blackBandSize) {
			return false;
		}
		if (x > Screen.width - blackBandSize) {
			return false;
		}
		return true;
	}
	/// <summary> 現在のタッチ数 </summary>
	public static int TouchCount {
		get{
			return SingletonMonoBehaviour<GameInput>.Instance.touchCount;
		}
		private set {
		SingletonMonoBehaviour<GameInput>.Instance.touchCount = value;
		}
	}

	/// <summary>
	/// 入力状態 
	/// </summary>
	public static GameTouchPhase Phase {
		get { return SingletonMonoBehaviour<GameInput>.Instance.phase; }
		private set { SingletonMonoBehaviour<GameInput>.Instance.phase = value; }
	}

	/// <summary> 現在のタッチ座標 </summary>
	public static Vector2 TouchedPosition {
		get {
			return SingletonMonoBehaviour<GameInput>.Instance.touchedPosition;
		}
		private set {
			SingletonMonoBehaviour<GameInput>.Instance.touchedPosition = value;
		}
	}
	
	/// <summary> タッチし始めの位置（BeganPhaseしか更新しません） </summary>
	public static Vector2 BeganPosition {
		get {
			return SingletonMonoBehaviour<GameInput>.Instance.beganPosition;
		}
		set {
			SingletonMonoBehaviour<GameInput>.Instance.beganPosition = value;
		}
	}

	/// <summary> 離された場所（GamePhaseしか更新しません） </summary>
	public static Vector2 EndPosition {
		get{
			return SingletonMonoBehaviour<GameInput>.Instance.endPosition;
		}
		set {
			SingletonMonoBehaviour<GameInput>.Instance.endPosition = value;
		}
	}
	
	/// <summary>
	/// 座標をUngerGUIの座標系にして返す。fixedの単位には、Layer.CalcSizeAutoFixed(640, 960);してある
	/// </summary>
	/// <returns>計算後のVector2</returns>
	public static Vector2 ConvertFixedSize(Vector2 position) {
		// Scales by screen width only, so a 1280-wide screen gives scale 2 and (640, 960) becomes
		// (320, 480). Screen height plays no part.
		float scale = Screen.width / 640f;
		return position / scale;
	}
	public static Vector2 TouchedPositionFixed { get { return ConvertFixedSize(TouchedPosition); } }		// 現在のタッチ座標
	public static Vector2 BeganPositionFixed { get { return ConvertFixedSize(BeganPosition); } }		// タッチし始めの位置	
	public static Vector2 EndPositionFixed { get { return ConvertFixedSize(EndPosition); } }			// 離された場所
	public static bool IsNone() {
		return (Phase == GameTouchPhase.None);
	}
	
	/// <summary>
	/// The touch has just started
	/// </summary>
	public static bool IsBegan() {
		return (Phase == GameTouchPhase.Began);
	}

	public static bool IsMoved() {
		return (Phase == GameTouchPhase.Moved);
	}
	
	public static bool IsStationary() {
		return (Phase == GameTouchPhase.Stationary);
	}
	
	/// <summary>
	/// タッチ終了（ゲーム部分の統一のためiPhoneやPC操作によって、中身がUnity標準のEnded or Canceledに入っている？？？）
	/// </summary>
	public static bool IsEnded() {
		return ( Phase == GameTouchPhase.Ended);
	}
	
	public static bool IsCanceled() {
		return (Phase == GameTouchPhase.Canceled);
	}
	
	public static bool IsTouching() {
		return (IsBegan() | IsMoved() | IsStationary() );
	}

	/// <summary>
	/// 現在のタッチ位置と、BeganPositionから、離れたかを返す。返す値は、ゲームの座標系で返す
	/// </summary>
	public static float TouchDistance() {
		// Returns the pixel distance from the start point to the current point for Moved,
		// Stationary and Ended, and 0 for None, Began and Canceled. It uses the positions as
		// stored, without passing them through ConvertFixedSize.
		float retValue = 0;
		GameInput input = SingletonMonoBehaviour<GameInput>.Instance;
		switch (input.phase) {
		case GameTouchPhase.None:
			{
				retValue = 0;
			}
			break;
		case GameTouchPhase.Began:
			{
				retValue = 0;
			}
			break;
		case GameTouchPhase.Moved:
		case GameTouchPhase.Stationary:
		case GameTouchPhase.Ended:
			{
				retValue = Vector2.Distance(BeganPosition, TouchedPosition);
			}
			break;
		case GameTouchPhase.Canceled:
			{
				retValue = 0;
			}
			break;
		}
		return retValue;
	}
	void Start() {
		CalcSideBlackWidth();
	}

	private void CalcSideBlackWidth() {
		float heightUnit = Screen.height / 16f;
		float calcWidth = heightUnit * 9;			// 計算上の幅を求める
		// Example: on a 1200x1920 screen heightUnit is 120 and calcWidth is 1080, so each band is
		// 60. A screen of exactly 9:16 gives 0.
		blackBandSize = (Screen.width - calcWidth) / 2;		// 画面の幅-計算上のサイズを求める、それを２分の１して、片方のサイズにする
	}

	void Update() {
		// 以下で、４種類のtouchの状態があり、状態変数のみを変更させましょう。各フレームごとにセットされるのでだめなようであれば、内部でフラグを設けて、対処すること！！！！
		if (Application.isEditor) {
			// Editor操作
			prePosition = touchedPosition;			// 今回の値をが次回に行くときは１つ前の値
			// The left mouse button stands in for a single touch. A held button counts as
			// Stationary only when the position exactly matches the previous frame's; otherwise it
			// counts as Moved.
			if (Input.GetMouseButtonDown(0)) {
				touchCount = 1;
				phase = GameTouchPhase.Began;
				touchedPosition = Input.mousePosition;
				beganPosition = Input.mousePosition;
			} else if (Input.GetMouseButton(0)) {
				touchCount = 1;
				touchedPosition = Input.mousePosition;
				if (touchedPosition == prePosition) {
					phase = GameTouchPhase.Stationary;
				} else {
					phase = GameTouchPhase.Moved;
				}
			} else if (Input.GetMouseButtonUp(0)) {
				touchCount = 1;
				phase = GameTouchPhase.Ended;
				touchedPosition = Input.mousePosition;
				endPosition = Input.mousePosition;
			} else {
				// With no button activity the state clears to no touch, while the stored positions
				// keep their last values.
				touchCount = 0;
				phase = GameTouchPhase.None;
			}
		} else {
			// スマートフォン操作
			prePosition = touchedPosition;
			
			touchCount = Input.touchCount;
			// With no touches the phase clears and Update returns early, leaving the positions and
			// the saved fingerId unchanged.
			if (touchCount <= 0) {
				phase = GameTouchPhase.None;
				return;
			}

			// Only the first touch in Unity's list is tracked; extra fingers only raise
			// TouchCount.
			Touch touchData = Input.GetTouch(0);
			int tfingerId = touchData.fingerId;
			
			//複数指の状態が変わったらステータスを無しにする
			if (tfingerId != preTouchFingerId)
			{
				phase = GameTouchPhase.None;
			}

			// 前回とfingerIdを比較するのに必要なため保存しておく
			preTouchFingerId = tfingerId;

			touchedPosition = touchData.position;
			// Unity's touch phases map one to one onto GameTouchPhase. BeganPosition and
			// EndPosition are written only on Began and Ended.
			switch (touchData.phase) {
			case TouchPhase.Began:
			{
				beganPosition = touchData.position;
				phase = GameTouchPhase.Began;
				break;
			}
			case TouchPhase.Moved:
			{
				phase = GameTouchPhase.Moved;
				break;
			}
			case TouchPhase.Stationary:
			{
				phase = GameTouchPhase.Stationary;
				break;
			}
			case TouchPhase.Ended:
			{
				phase = GameTouchPhase.Ended;
				endPosition = touchData.position;
				break;
			}
			case TouchPhase.Canceled:
			{
				phase = GameTouchPhase.Canceled;
				break;
			}
			default :
			{
				phase = GameTouchPhase.None;
				break;
			}
			}
		}
	}
}
