/*
 * Runs one play session as a state machine driven from LateUpdate. It first plays the intro camera
 * tours, then loops through PreGame (set up a ball), Game (wait for a flick and throw) and Moving
 * (the ball rolls until it stops, falls, leaves the area or time runs out). Reset clears pins and
 * FigureGotEffect plays a reward per figure knocked down before the next ball. The loop ends in
 * Result, or for the challenge mode after five throws. Other objects report events through the
 * public notification methods, which set flags or queue figures for the next LateUpdate. Static
 * fields carry mode, stage and challenge score across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲームの管理を行うエンドクラス
/// <para>フィニッシュ後にゲームの結果を表示する</para>
/// </summary>
public class GameController : StatableMonoBehaviour 
{
	/// <summary>
	/// Cast to and from the base class's int State. LateUpdate dispatches on it, and any value
	/// outside these members falls into the default branch, which logs an error.
	/// </summary>
	private enum States
	{
		FadeIn,
		Ready,
		IntroductionStage,
		IntroductionFigures,
		IntroductionStartPoint,
		Reset,
		FigureGotEffect,
		PreGame,
		Game,
		Moving,
		Round1Perfect,
		Result,
		FadeOut,
		Exit,
	}

	/// <summary>ちゃれんじゃーモードの繰り返し回数</summary>
	const int Round1ChallengeRepeatNum = 5;
	
	/// <summary>得点を多くするための秒数</summary>
	const float AddTime1 = 2;
	
	/// <summary>1ゲーム最低保証時間 : min</summary>
	const float OneGameLimitTimeMin = 5.5f;

	/// <summary>1ゲーム最低保証時間 : max</summary>
	const float OneGameLimitTimeMax = 9.5f;

	/// <summary>最初にピンに衝突してからの 1ゲーム最低保証時間を短くする秒数</summary>
	const float AfterFirstCollidedTime = 5f;
	
	/// <summary>メインカメラの継続時間 : min</summary>
	const float MainCameraDurationMin = 2.5f;
	
	/// <summary>ピンに衝突した1.75秒後にカメラを変える</summary>
	const float CameraChangeTimeAfterFirstCollided = 1.75f;

	/// <summary>この速さ以下になったら弱いものを倒した判定とする</summary>
	public const float BallWeakDetectMagnitude = 3f;
	
	/// <summary>この速さ以下になったら止まったものとする</summary>
	public const float BallStopDetectMagnitude = 2f;
	
	
	/// <summary>ちゃれんじゃーモードかどうかを取得/設定</summary>
	public static bool	isRound1Challenge;
	
	/// <summary>現在の繰り返し回数を取得/設定</summary>
	public static int	round1CurrentRepeat;
	
	/// <summary>ちゃれんじゃーモードでの総獲得スコア</summary>
	public static int	round1ScoreAll;
	
	/// <summary>1試投終了ごとの点数を取得</summary>
	private int			round1ScoreTemp;
	
	/// <summary>1試投終了時点でのノーマルピンの倒した数</summary>
	private int			round1CurrentFieldDownNormalPinNum;
	
	/// <summary>1試投終了時点でのレッドピンの倒した数</summary>
	private int			round1CurrentFieldDownRedPinNum;
	
	
	
	/// <summary>ゲームシーンロードが必要かどうか</summary>
	public static bool	needLoadStage;
	/// <summary>現在のステージを設定</summary>
	public static int   currentStage = 0;
    /// <summary>ステージごとのギミックがあった場合イントロをカットするかどうか</summary>
    public static bool CutIntroduction = false;

    /// <summary>このクラスのインスタンスを保持</summary>
    private static GameController instance;

	
	/// <summary>CanvasArea を取得/設定</summary>
	[System.NonSerialized]
	public GameObject		canvasArea;
	
	/// <summary>UIManagerの参照を取得/設定</summary>
	[System.NonSerialized]
	public UIManager		uiManager;
	
	/// <summary>StageManager の参照を取得/設定</summary>
	[System.NonSerialized]
	public StageManager 	stageManager;
	
	/// <summary>CameraManagerの参照を取得/設定</summary>
	[System.NonSerialized]
	public CameraManager	cameraManager;
	
	/// <summary>BallManagerの参照を取得/設定</summary>
	[System.NonSerialized]
	public BallManager		ballManager;
	
	
	/// <summary>フリック速さを測る crTouchSpeedMeter</summary>
	[System.NonSerialized]
	public TouchSpeedMeter	touchSpeedMeter;
	
	
	
	/// <summary>
	/// Raised by BallFallen, BallAreaOut and BallExploded. They are only cleared in PreGame when
	/// the next ball is set up, so a flag from one throw stays set through Reset and the figure
	/// effects.
	/// </summary>
	bool							isBallFallen;
	bool							isBallAreaOut;
	bool							isBallExploded;
	bool							skipResultWaiting;
	FigureGotEffectController		gotEffect;
	/// <summary>
	/// The pin maximum is filled in Start and the score in CalcScore. The whole object is handed to
	/// ResultController through its static field when leaving for the Result scene.
	/// </summary>
	ResultController.ResultData		resultData = new ResultController.ResultData();
	/// <summary>
	/// Set when a normal-mode throw ends with no balls left. Reset still runs so figure effects
	/// play, and then FigureGotEffect or PreGame route to Result instead of the next ball.
	/// </summary>
	bool							endGame;
	
	/// <summary>
	/// Counts seconds after the ball's first pin hit, but only on frames where
	/// CheckChangeToHighCamera gets past its 2.5 s minimum. It is zeroed when the camera switch
	/// fires.
	/// </summary>
	float							timeAfterFirstCollide;

	/// <summary>
	/// Figures waiting for their reward effect; UpdateFigureGotEffect dequeues one per effect.
	/// </summary>
	Queue<Consts.FigureTypes>		gotFigures = new Queue<Consts.FigureTypes>();
	/// <summary>
	/// Every figure got this session, kept so CalcScore can save them after the queue is drained.
	/// </summary>
	List<Consts.FigureTypes>		gotFiguresForSave = new List<Consts.FigureTypes>();

	/// <summary>
	/// Set when the last challenge throw ends on a perfect field. Round1Perfect then goes to the
	/// challenge result scene after the perfect effect instead of reloading the stage.
	/// </summary>
	bool							bGoToRound1ResultScene;

	#region Public Static Methods____________________________________
	
	/// <summary>ちゃれんじゃーモードのパラメーターを初期化</summary>
	public static void InitRound1Values ()
	{
		// The repeat count and banked score are static, so they survive the Game scene reloads
		// done by Round1ResetByPerfect.
		isRound1Challenge = true;
		round1CurrentRepeat = 0;
		round1ScoreAll = 0;
	}
	
	/// <summary>フラグを戻す</summary>
	void FinishRound1Values ()
	{
		// Outside the challenge this returns at once, so CutIntroduction is left as it was.
		if (!isRound1Challenge)
		{
			return;
		}
		
		isRound1Challenge = false;
		round1CurrentRepeat = 0;
		round1ScoreAll = 0;
        CutIntroduction = false;
    }

	#endregion //Public Static Methods_______________________________

	#region Public Properties________________________________________
	
	/// <summary>このクラスのインスタンスを取得する</summary>
	public static GameController Instance {
		get
		{
			// Uses Unity's overloaded bool check, so a destroyed instance also counts as missing.
			// The name lookup below runs on every such call, and its result is not stored.
			if (instance)
			{
				return instance;
			}
			Debug.Log ("GameController instance finding");
			return GameObject.Find ("GameController").GetComponent<GameController> ();
		}
        private set
        {
           instance = value;
        }

    }
	#endregion //Public Properties___________________________________
	
	#region Public Call Methods______________________________________
	
	/// <summary>ボールが最初にピンにぶつかったとき、ゲーム最低保証時間の短縮を開始</summary>
	public void BallFirstCollidedToPin ()
	{
		// Pushes the elapsed Moving time 5 s forward, so CheckOneGameOver's 5.5 s and 9.5 s limits
		// and the 8 s camera limit arrive sooner. With StateTime at 1.0 on the first hit, it
		// becomes 6.0, so a ball that has stopped ends the throw at once.
		StateTime += AfterFirstCollidedTime;
	}

	/// <summary>ボールが落ちた時の状態を通知</summary>
	public void BallFallen ()
	{
		isBallFallen = true;
	}
	
	/// <summary>ボールが枠外に出た時の状態を通知</summary>
	public void BallAreaOut ()
	{
		isBallAreaOut = true;
	}
	
	/// <summary>ボール爆発時の状態を通知</summary>
	public void BallExploded ()
	{
		isBallExploded = true;
	}
	
	/// <summary>フィギュアが落ちた時にコールバック : main thread call</summary>
	public void FigureDown (Consts.FigureTypes type, GiftBoxController ctrl)
	{
		// The figure goes both into the queue that drives the reward effects after Reset and into
		// the list that CalcScore saves.
		stageManager.FigureBoxDown(ctrl);
		
		gotFigures.Enqueue(type);
		gotFiguresForSave.Add(type);
	}
	
	/// <summary>フィギュア下降エフェクト開始</summary>
	public void FigureDownEffect (Consts.FigureTypes type)
	{
		uiManager.ShowMessage(Consts.FigureFellDown(type));
		uiManager.EffectYah();
	}

	/// <summary>現在の状態が State.Moving かどうか</summary>
	public bool isCurrentStateMoving ()
	{
		return this.State == (int)States.Moving;
	}
	
	/// <summary>現在の状態が State.Reset かどうか</summary>
	public bool isCurrentStateReset ()
	{
		return State == (int)States.Reset;
	}
	
	/// <summary>現在の状態が State.Result かどうか</summary>
	public bool isCurrentStateResult ()
	{
		return State == (int)States.Result;
	}
	
	#endregion //Public Call Methods_________________________________
	
	#region Unity____________________________________________________

	// Use this for initialization
	void Awake () 
	{
		// Set in Awake, so Start methods elsewhere can use Instance without the name lookup.
		instance = this;
		
		//キャンバスエリアを参照設定
		GameObject canvas=GameObject.Find("GameCanvas");
		canvasArea = canvas.transform.FindChild("CanvasArea").gameObject;
		canvasArea.SetActive(true);
		
		// UI 初期化
		uiManager = canvasArea.GetComponent<UIManager>();
		
		//ゲームシーンロードが必要なら
		if (needLoadStage)
		{
			string stageName = string.Empty;
            // The challenge always loads the same stage scene. Otherwise the scene name follows
            // the stage number, e.g. currentStage 2 gives Stage3.
            if(isRound1Challenge)
            {
                //ちゃれんじゃー
                stageName = "Round1Stage1";
            }
            else
            {                
                //+1しているのは、ステージ０がチュートリアルステージ、ステージ１がStage1と言う名前なので
                int stageNum = currentStage + 1;
                stageName = "Stage" + stageNum;
            }

            // The additive load keeps this scene's objects, this controller included, loaded
            // alongside the stage.
            SceneManager.LoadScene (stageName, LoadSceneMode.Additive);
		}
	}


	// Use this for initialization
	void Start () 
	{
		SingletonMonoBehaviour<AdvertiseController>.Instance.RotateRectangle();
        // Managers are found by fixed object names; a renamed object makes its lookup fail with a
        // null reference.
        ballManager = GameObject.Find("Balls").GetComponent<BallManager>();
		stageManager = GameObject.Find("StageRoot").GetComponent<StageManager>();
		cameraManager = GameObject.Find("Cameras").GetComponent<CameraManager>();
		touchSpeedMeter = gameObject.GetComponent<TouchSpeedMeter>();
		gotEffect = GameObject.Find("FigureGotEffect").GetComponent<FigureGotEffectController>();
		
		
		// ちゃれんじゃー用
		if (stageManager.isRound1Stage && round1CurrentRepeat == 0)
		{
			InitRound1Values();
		}
		
		// Stage objects are set up before the pin maximum is read, because InitNumberCounters uses
		// that maximum as its denominator.
		stageManager.ManualInitStageObjects();
		resultData.currentStageAllPinsMax = stageManager.NumAllPinsMax();
		
		// UI初期化
		InitNumberCounters();
		uiManager.ManualInitMessagePanel();			// initialize first
		
		//BallManagerの初期化
		ballManager.InitBalls();
		
		uiManager.ManualInitRemainBallImages();
		
		// ゲーム画面に戻ってきた場合はイントロを飛ばす
        if(CutIntroduction)
        {
			uiManager.ActiveNameTextsPanel(true);
			// Skips the stage and figure tours and goes straight to moving the camera to the start
			// point.
			State = (int)States.IntroductionStartPoint;
		}
		// 通常時
		else
		{
			cameraManager.ChangeCamera(CameraManager.CameraType.IntroductionStage);
		}
		
		uiManager.ActiveNameTextsPanel(false);
		// サウンド
		if (isRound1Challenge)
		{
			// In the challenge, intro music and the cheer play only on the first throw's load.
			if (round1CurrentRepeat == 0)
			{
				GameSound.BgmIntro();
				GameSound.SeCheer();
			}
		}
		// 通常時
		else
		{
			GameSound.BgmIntro();
			GameSound.SeCheer();
		}
	}
	
	// カウンターの初期化
	void InitNumberCounters ()
	{
		// chaaaaaaa
		if (isRound1Challenge)
		{
			// The challenge shows a running score that starts from the banked total. Normal play
			// shows knocked pins out of the stage maximum, starting at 0.
			uiManager.ShowNumberCounter(false);
			uiManager.ShowScoreCounter(true);
			uiManager.SetScoreCounter(round1ScoreAll);
		}
		else
		{
			uiManager.ShowNumberCounter(true);
			uiManager.SetNumberCounterDenom(resultData.currentStageAllPinsMax);
			uiManager.SetNumberCounterNumer(0);
			uiManager.ShowScoreCounter(false);
		}
	}
	
	void OnDestroy ()
	{
		// Clears the static reference through the private setter, so the getter falls back to its
		// lookup instead of returning this controller.
		Instance = null;
	}
	
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// Runs in LateUpdate, after every Update, so ball, pin and touch changes from this frame
		// are already applied when they are read.
		switch ((States)State)
		{
			case States.FadeIn:
				if (SceneFade.IsFadeEnd())
				{
					State = (int)States.Ready;
				}
				break;
				
			case States.Ready:
				State = (int)States.IntroductionStage;
				break;
				
			case States.IntroductionStage:
				LateUpdateIntroductionStage();
				break;
				
			case States.IntroductionFigures:
				LateUpdateIntroductionFigures();
				break;
			
			case States.IntroductionStartPoint:
				LateUpdateIntroductionStartPoint();
				break;
				
				
			case States.Reset:
				// Reset finishes in one frame. Cameras and ball are reset, knocked-down pins are
				// destroyed before the rest are reset, and the counter is refreshed. Figure
				// rewards then play before the next throw.
				cameraManager.ResetupCameras();
				ballManager.StopBall();
				stageManager.DestroyDownPins();
				stageManager.ResetPins();
				UpdateNumberCounter();
				State = (int)States.FigureGotEffect;
				break;
				
			case States.FigureGotEffect:
				UpdateFigureGotEffect();
				break;
				
			case States.PreGame:
				bool isSetupNextBall = false;
				
				// ちゃれんじゃー1の場合はパーフェクトかを判定
				if (isRound1Challenge)
				{
					// The challenge never ends on clearing. A perfect field goes to its own effect
					// and reload; otherwise throws continue until Round1OneGameEnd stops them.
					if (stageManager.IsPerfect())
					{
						State = (int)States.Round1Perfect;
					}
					else
					{
						isSetupNextBall = true;
					}
				}
				// ちゃれんじゃー1以外は全部倒したかを判定
				else
				{
					// endGame means the last ball was used. Downing every red pin also ends the
					// stage early.
					if (endGame || CheckGameClear())
					{
						State = (int)States.Result;
					}
					else
					{
						isSetupNextBall = true;
					}
				}
				
				if (isSetupNextBall)
				{
					uiManager.ActiveNameTextsPanel(true);
					
					// next ball
					ballManager.SetupNextBall();
				
					cameraManager.SetMainCameraTarget(ballManager.currentBall);
					// The previous throw's event flags are cleared here, just before the new ball
					// enters Game.
					isBallFallen = false;
					isBallAreaOut = false;
					isBallExploded = false;
					stageManager.ResetAreaTriggers();
					State = (int)States.Game;
				}
				break;
					
			case States.Game:
				LateUpdateGame();
				UpdateNumberCounter();
				break;
					
			case States.Moving:
				UpdateNumberCounter();
				LateUpdateMoving();
				break;
					
			case States.Round1Perfect:
				LateUpdateRound1Perfect();
				UpdateNumberCounter();
				break;
					
			case States.Result:
				LateUpdateResult();
				UpdateNumberCounter();
				break;
					
			case States.FadeOut:
				// Waits for the fade started by SceneFade.LoadLevel, then idles in Exit while
				// SceneFade handles the scene change.
				if (SceneFade.IsFadeEnd())
				{
					State = (int)States.Exit;
				}
				break;
				
			case States.Exit:
				break;
				
			default:
				Debug.LogError(this + "LateUpdate switch default Error");
				break;
		}
	}
	
	#endregion
	
	#region LateUpdate Methods____________________
	
	// ず〜ぇったゲームの説明
	void LateUpdateIntroductionStage ()
	{
		// Phase 0 starts the tour once and advances; phase 1 polls the camera each frame until it
		// reports the end.
		switch (Phase)
		{
		case 0:
			cameraManager.StartIntroductionStage();
			NextPhase();
			break;
			
		case 1:
			if (cameraManager.IsEndIntroductionStage())
			{
				State = (int)States.IntroductionFigures;
			}
			break;
		}
	}
	// ず〜エったギフト権の説明
	void LateUpdateIntroductionFigures ()
	{
		switch (Phase)
		{
		case 0:
			cameraManager.StartIntroductionFigures();
			NextPhase();
			break;
			
		case 1:
			if (cameraManager.figureCamCtrl.IsFinished())
			{
				uiManager.ActiveNameTextsPanel(true);
				State = (int)States.IntroductionStartPoint;
			}
			break;
		}
	}
	// スタート位置へカメラの移動
	void LateUpdateIntroductionStartPoint ()
	{
		switch (Phase)
		{
		case 0:
			// ball ready
			ballManager.SetupNextBall();
			
			if (isRound1Challenge)
			{
				// A challenge continued after a perfect reload skips the balls already thrown.
				// With round1CurrentRepeat 2, a ball is set up three times in all and two
				// remaining-ball images are hidden.
				for (int count = 0; count < round1CurrentRepeat; ++count)
				{
					ballManager.SetupNextBall();
					uiManager.HideCurrentRemainBallImage();
				}
			}
			
			
			cameraManager.StartMainCameraMovingToStartPosition(ballManager.currentBall);
			NextPhase();
			break;
		
		case 1:
			if (cameraManager.IsEndMainCameraMovingToStartPosition())
			{
				if (isRound1Challenge)
				{
					// 継続中なら再生を飛ばす
					if (round1CurrentRepeat == 0)
					{
						GameSound.BgmMain();
					}
				}
				// 通常時
				else
				{
					GameSound.BgmMain();
				}
				
				uiManager.ActiveNameTextsPanel(true);
				State = (int)States.Game;
			}
			break;
		}
	}
	
	void UpdateFigureGotEffect ()
	{
		switch (Phase)
		{
		case 0:
			// Re-targets the main camera on the current ball for one frame before any effect
			// starts.
			cameraManager.SetMainCameraTarget(ballManager.currentBall);
			NextPhase();
			break;
			
		case 1:
			// With nothing queued, the effect object is never started, so Finish is not needed.
			if (gotFigures.Count <= 0)
			{
				if (endGame)
				{
					uiManager.ActiveNameTextsPanel(false);
					State = (int)States.Result;
				}
				else
				{
					State = (int)States.PreGame;
				}
				break;
			}

			// NormalPinLabelを非表示
			uiManager.ActiveNameTextsPanel(false);
			
			// Only the first figure uses ManualInitAndStart, which also fixes the camera and
			// starts the light. Later figures go through ContinueNextEffect in phase 2.
			Consts.FigureTypes type = gotFigures.Dequeue();
			gotEffect.ManualInitAndStart(type);

			NextPhase();
			break;
			
		case 2:
			// effect all ended
			if (gotEffect.IsEndEffect())
			{
				// The finished figure is removed before the next one spawns, because the effect
				// controller only keeps a reference to the latest figure.
				gotEffect.DestroyCurrent();
				
				// next effect continue
				if (gotFigures.Count > 0)
				{
					Consts.FigureTypes nextType = gotFigures.Dequeue();
					gotEffect.ContinueNextEffect(nextType);
				}
				// end
				else
				{
					// Once the queue is empty, Finish releases the camera and hides the light.
					gotEffect.Finish();
					if (endGame)
					{
						State = (int)States.Result;
					}
					else
					{
						State = (int)States.PreGame;
					}
				}
			}
			break;
			
		}
	}
	
	
	void LateUpdateGame ()
	{
		switch (Phase)
		{
		case 0:
			// ball can slide
			uiManager.HideCurrentRemainBallImage();
			ballManager.currentBallController.enableSlide = true;
			
			NextPhase();
			break;
			
		case 1:
			
			// GameOver
			if (isBallFallen || isBallAreaOut)
			{
				OneGameEnd();
				return;
			}
			
			// swipe check
			if (CheckSwipe())
			{
				// A valid flick starts the throw with the current average touch speed and stops
				// sliding; the launch itself happens in phase 2.
				ballManager.currentBallController.PreThrowBall(touchSpeedMeter.AverageSpeed);
				ballManager.currentBallController.enableSlide = false;
				NextPhase();
			}
			
			// An explosion in the same frame overrides the swipe and jumps to the 1.5 s wait of
			// phase 4.
			if (isBallExploded)
			{
				ballManager.currentBallController.enableSlide = false;
				Phase = 4;
			}
			break;
			
		case 2:
			// For just over 0.05 s of PhaseTime after the flick, the highest average touch speed
			// keeps being recorded. PostThrowBall then launches the ball using the touch position.
			ballManager.currentBallController.UpdateTouchMaxAverageSpeed(touchSpeedMeter.AverageSpeed);
			
			PhaseTime += Time.deltaTime;
			
			if (PhaseTime > 0.05f)
			{
				cameraManager.StartMainCameraFollowingBall();
				ballManager.currentBallController.PostThrowBall(touchSpeedMeter.AverageSpeed, GameInput.TouchedPosition);
				NextPhase();

			}
			
			if (isBallExploded)
			{
				Phase = 4;
			}
			break;
				
		case 3:
			// Hands over to Moving one frame after the launch.
			State = (int)States.Moving;
			break;
		
		case 4:
			// After an explosion, waits 1.5 s of PhaseTime. OneGameEnd accepts the call because
			// State is still Game.
			PhaseTime += Time.deltaTime;
			if (PhaseTime > 1.5f)
			{
				OneGameEnd();
			}
			break;
		}
	}
	
	
	void LateUpdateMoving ()
	{
		// Besides this per-frame count, BallFirstCollidedToPin can push StateTime forward.
		StateTime += Time.deltaTime;

		// Checked before the phase logic, so a stopped, fallen or timed-out ball ends the throw in
		// either phase.
		if (CheckOneGameOver())
		{
			OneGameEnd();
			return;
		}
		
		switch (Phase)
		{
		// 1ゲームの予約を確約する期間
		case 0:
			PhaseTime += Time.deltaTime;
			// The main camera is held until CheckChangeToHighCamera allows the switch, which then
			// advances to phase 1.
			if (CheckChangeToHighCamera())
			{
				ChangeToHighCamera();
				NextPhase();
			}
			// ボールが消えた時はゲーム再設定へ移行する
			if (isBallFallen)
			{
				OneGameEnd();
			}
			break;

		// 1ゲームの予約を保障しない期間 ＆ ゲームをリプレイできる瞬間
		case 1:
			PhaseTime += Time.deltaTime;
			
			// コース外
			if (isBallAreaOut)
			{
				ballManager.currentBallController.HideNameText();
			}
			
			// ゲーム再設定へ移行する
			if (isBallFallen)
			{
				OneGameEnd();
			}
			
			// タッチで次のゲームへ
			if (PhaseTime > 1.5f && GameInput.IsBegan())
			{
				OneGameEnd();
			}
			
			//ballをタッチしてThrowした場合、ballが後1球しかないとOneGameEnd()を呼んでも、Stateが変わらず、ここに来た時にタッチしてもOneGameEnd()が呼ばれない。なのでここにも入れておく。
			if(ballManager.remainingBalls <= 0)
			{
				if(GameInput.IsBegan())
				{
					OneGameEnd();
				}
			}
			break;
		}
	}
	
	void LateUpdateResult ()
	{
		// Each case takes its own frame: the perfect effect, then the clear effect or a short
		// pause, then the scene change.
		switch (Phase)
		{
		// init
		case 0:
			
			// 倒れているピンをリセットしておかないとEffectPerfectのエフェクトがしょぼくなる
			stageManager.ResetPins();
			
			// CalcScore fills resultData before its IsPerfect and IsGameClear checks read it.
			CalcScore();
			if (resultData.IsPerfect())
			{
				uiManager.EffectPerfect();
				Phase = 1;
			}
			else
			{
				Phase = 2;
			}
			break;
			
		case 1:
			PhaseTime += Time.deltaTime;
			if (PhaseTime > EffectPerfectController.TotalDuration)
			{
				Phase = 2;
			}
			break;
		
		case 2:
			if (resultData.IsGameClear())
			{
				uiManager.EffectStageClear();
				Phase = 3;
			}
			else
			{
				Phase = 4;
			}
			break;
			
		case 3:
			PhaseTime += Time.deltaTime;
			// Waits out the stage-clear effect's 1.85 s TotalDuration.
			if (PhaseTime > EffectStageClearController.TotalDuration)
			{
				Phase = 5;
			}
			break;
			
		case 4:
			PhaseTime += Time.deltaTime;
			//カウンターのアニメーションの最後をきちんと見せるため0.2fの待ちを入れる
			//ゲームクリアの時は上の演出の後に待ちを入れる
			if (PhaseTime > 0.2f)
			{
				Phase = 5;
			}
			break;
			
		case 5:
			PhaseTime += Time.deltaTime;
			if (PhaseTime > 0.5f || GameInput.IsBegan())
			{
				// Result data reaches the Result scene through a static field. Until SceneFade
				// accepts the load, this case retries every frame.
				ResultController.resultData = resultData;
				if (SceneFade.LoadLevel("Result", 0.1f))
				{
					GameSound.StopBgm();
					State = (int)States.FadeOut;
				}
			}
			break;
		}
	}
	
	void LateUpdateRound1Perfect ()
	{
		// Starts the same way as Result. It then either goes to the challenge result scene after
		// the last throw, or reloads Game while keeping the static challenge count and score.
		switch (Phase)
		{
		// init
		case 0:
			
			// 倒れているピンをリセットしておかないとEffectPerfectのエフェクトがしょぼくなる
			stageManager.ResetPins();
			
			CalcScore();
			if (resultData.IsPerfect())
			{
				uiManager.EffectPerfect();
				Phase = 1;
			}
			else
			{
				Phase = 2;
			}
			break;
			
		case 1:
			PhaseTime += Time.deltaTime;
			if (PhaseTime > EffectPerfectController.TotalDuration)
			{
				Phase = 2;
			}
			break;
		
		case 2:
			PhaseTime += Time.deltaTime;
			if (bGoToRound1ResultScene)
			{
				GoToRound1ResultScene();
			}
			else
			{
				Round1ResetByPerfect();
			}
			break;
		}
	}
	#endregion //LateUpdate Methods_____________
	
	#region On Methods
	
	/// <summary>
	/// A flick counts only while the ball is dragged, its y velocity is at least 500, and its speed
	/// reaches BallController.MinSwipeMagnitude. For example, velocity (300, 450) fails on y even
	/// though its magnitude is about 540.
	/// </summary>
	bool CheckSwipe ()
	{
		// ドラッグしてなかったらnothin
		if (!ballManager.currentBallController.isDragging)
		{
			return false;
		}
		
		Vector2 vec = touchSpeedMeter.AverageVelocity;
		float vectorMag = vec.magnitude;
			
		// ベクトルの逆行検出(上から下へ flick)
		if (vec.y <= 0f)
		{
			return false;
		}
			
		// 閾値の下限は 500
		else if (vec.y < 500f)
		{
			return false;
		}
		
		// ベクトルの速さを検出
		if (vectorMag < BallController.MinSwipeMagnitude)
		{
			return false;
		}
		
		return true;
	}
		
	void CheckSwipeCurve ()
	{
		Vector2 vec = touchSpeedMeter.AverageVelocity;
		
		ballManager.currentBallController.CurveBall(vec);
	}
	
	void ChangeToHighCamera ()
	{
		cameraManager.StartHighCameraMoving();
		ballManager.currentBallController.ShowNameText();
	}
	
	// カメラを変えるまでの条件
	bool CheckChangeToHighCamera ()
	{
		// カメラがmainに戻ったらtrue
		if (cameraManager.IsActiveHighCamera())
		{
			return true;
		}
		// 最低2.5秒は経過させる
		else if (PhaseTime < MainCameraDurationMin)
		{
			return false;
		}
		
		bool isCamChangeByPinHit   = false;
		bool isCamChangeByTimeOver = false;
		
		// はじめてのあたり判定
		if (ballManager.currentBallController.firstCollided)
		{
			// The timer only advances past the 2.5 s minimum. A hit before that minimum therefore
			// switches about 1.75 s after the minimum passes, not 1.75 s after the hit.
			timeAfterFirstCollide += Time.deltaTime;
			if (timeAfterFirstCollide > CameraChangeTimeAfterFirstCollided)
			{
				isCamChangeByPinHit = true;
			}
		}
		
		// 時間経過検出
		//ボールが白くなって終わる物ではすぐにカメラを切り替えたいのでカメラが切り替わるまでの時間を変更(3.5f->8f)
		isCamChangeByTimeOver = StateTime > 8f;
		
		
		// 複雑になってきました
		if (isCamChangeByPinHit
			|| isCamChangeByTimeOver
			|| isBallAreaOut
			|| isBallExploded)
		{
			// Zeroed here so the next throw's timer starts from zero.
			timeAfterFirstCollide = 0f;
			return true;
		}
		
		return false;
	}
	
	void UpdateNumberCounter ()
	{
		// chaaaaaaa
		if (isRound1Challenge)
		{
			// Shows the banked total plus this throw's points so far.
			CalcRound1ScoreTemp();
			uiManager.SetScoreCounter(round1ScoreAll + round1ScoreTemp);
		}
		else
		{
			uiManager.SetNumberCounterNumer(stageManager.NumAllPinsDown());
		}
	}
	
	void OneGameEnd ()
	{
		// Moving準備以降
		if (State != (int)States.Game && State != (int)States.Moving)
		{
			return;
		}
		
		// chaaaaaaa
		if (isRound1Challenge)
		{
			Round1OneGameEnd();
		}
		else
		{
			// ボールが残っていれば次の試合へ
			if (ballManager.remainingBalls > 0)
			{
				State = (int)States.Reset;
			}
			// ボールがなければゲーム終了
			else
			{
				// The last ball still goes through Reset so queued figure effects play. endGame
				// then sends the flow to Result.
				State = (int)States.Reset;
				endGame = true;
			}
		}
	}
		
	// States.Movingでの処理
	bool CheckOneGameOver ()
	{
		// Nothing ends the throw before 5.5 s of StateTime. After that, a stopped ball, a fall or
		// passing 9.5 s ends it. For example, a ball that stops at 3 s waits until 5.5 s unless a
		// pin hit pushed StateTime ahead.
		bool isPossibleToSkipGame = StateTime > OneGameLimitTimeMin;
		bool isOverLimitTime      = StateTime > OneGameLimitTimeMax;
		bool isBallStopped        = ballManager.currentBallController.IsStopped();
		
		
		if (isPossibleToSkipGame)
		{
			// ボールが停止したが、規定時間以下の場合のみゲーム再設定へ移行する
			if (isBallStopped)
			{
				return true;
			}
			// 時間を越えたならば次の試合へ移行させる
			else if (isOverLimitTime)
			{
				return true;
			}
			else if (isBallFallen)
			{
				return true;
			}
		}
		
		return false;
	}
	
	bool CheckGameClear ()
	{
		// Clearing needs every red pin down, whatever happens to the other pins.
		if (stageManager.IsAllRedPinsDown())
		{
			return true;
		}
		return false;
	}
	
	void CalcScore ()
	{
		// クリアしてたかどうか
		if (CheckGameClear())
		{
			resultData.GameClear();
		}
		else
		{
			resultData.GameOver();
		}
		
		// 宝箱開けたかどうか
		if (stageManager.isGiftBoxExist())
		{
			if (stageManager.isGiftBoxesGotAll())
			{
				SaveDataManager.SaveStageGiftBoxOpened(currentStage);
			}
			foreach (Consts.FigureTypes type in gotFiguresForSave)
			{
				SaveDataManager.SaveGotFigure(type);
			}
		}
		
		// スコア
		int score = 0;
		// Example: 20 pins down, 2 of them red, gives 200 + 2000 = 2200. Add 3000 for all gift
		// boxes, 1000 for the clear recorded above and 3000 for one unused ball, for a total of
		// 9200.
		resultData.currentStageAllPinsDown = stageManager.NumAllPinsDown();
		score += stageManager.NumAllPinsDown() * 10;
		score += stageManager.NumRedPinsDown() * 1000;
		
		// 宝箱および、おまけ
		if (stageManager.isGiftBoxesGotAll())
		{
			score += 3000;
		}
		if (resultData.IsGameClear())
		{
			score += 1000;
		}
		
		// Adds 3000 for each ball left unthrown.
		score += ballManager.remainingBalls * 3000;
		
		resultData.currentStageScore = score;
	}
	
	void Round1ResetByPerfect ()
	{
		// The stage-load and intro-skip flags are set only once the load is accepted; otherwise
		// this retries next frame.
		if (SceneFade.LoadLevel("Game", 0.5f))
		{
			needLoadStage = true;
            CutIntroduction = true;
            // 状態を「ロード開始」へ
            State = (int)States.FadeOut;
			
		}
	}
	
	void GoToRound1ResultScene ()
	{
		if (SceneFade.LoadLevel("Round1Result", 0.1f))
		{
			GameSound.StopBgm();
			State = (int)States.FadeOut;
		}
	}
	
	void Round1OneGameEnd ()
	{
		// The throw's points are banked before the count goes up. With Round1ChallengeRepeatNum at
		// 5, the end that brings the count to 5 finishes the challenge.
		CalcRound1OneGameScore();
		++round1CurrentRepeat;

		if (round1CurrentRepeat < Round1ChallengeRepeatNum)
		{
			State = (int)States.Reset;
		}
		else
		{
			// The result data must be built before FinishRound1Values zeroes round1ScoreAll.
			MakeRound1ResultData();
			FinishRound1Values();
			
			if (stageManager.IsPerfect())
			{
				bGoToRound1ResultScene = true;
				State = (int)States.Round1Perfect;
			}
			else
			{
				GoToRound1ResultScene();
			}
		}
	}
	
	void CalcRound1ScoreTemp ()
	{
		// Points are the difference from the counts recorded at the previous throw's end. With 12
		// normal and 1 red down then and 15 and 2 now, the throw scores 3×10 + 1×1000 = 1030.
		int score = 0;
		score += (stageManager.NumNormalPinsDown() - round1CurrentFieldDownNormalPinNum) * 10;
		score += (stageManager.NumRedPinsDown() - round1CurrentFieldDownRedPinNum) * 1000;
		round1ScoreTemp = score;
	}
	
	void CalcRound1OneGameScore ()
	{
		round1ScoreAll += round1ScoreTemp;
		// Snapshots the current counts, so the next throw's points start from zero.
		round1CurrentFieldDownNormalPinNum = stageManager.NumNormalPinsDown();
		round1CurrentFieldDownRedPinNum = stageManager.NumRedPinsDown();
	}

	void MakeRound1ResultData ()
	{
		Round1ResultController.ResultData round1ResultData = new Round1ResultController.ResultData();
		// The challenge result is always marked cleared; only the banked score varies.
		round1ResultData.GameClear();

		round1ResultData.score = round1ScoreAll;

		Round1ResultController.resultData = round1ResultData;
	}
	
	public void OnGiveUpButtonClicked ()
	{
		// ちゃれんじゃーかどうかで移行するsceneが変わる
		string next = "StageSelect";
		if (isRound1Challenge)
		{
			next = "Title";
		}
		
		// 開始
		if (SceneFade.LoadLevel(next, 0.5f))
		{
			// Challenge state is cleared only after the scene load is accepted. The advert, music
			// stop and confirm sound follow before fading out.
			FinishRound1Values();
			
			SingletonMonoBehaviour<AdvertiseController>.Instance.ShowAdfurikunIntersAd();
			
			
			// BGM停止
			GameSound.StopBgm();
			GameSound.SeOk();
			State = (int)States.FadeOut;
		}
	}
	#endregion //On Methods
}
