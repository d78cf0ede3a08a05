/*
 * Creates one ball per entry in the inspector list as children of this object, places them,
 * records their start positions, and hands them out one at a time through a queue. InitBalls fills
 * the queue from the children and gives each a hidden label. SetupNextBall destroys the current
 * ball, lowers remainingBalls and activates the next one with a fresh reset. Other code reads
 * currentBall and currentBallController for the ball in play.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallManager : MonoBehaviour {
    //インスペクターでリストを設定する
    [SerializeField]
    private Consts.BallTypes[] ballTypes;

    /// <summary>
    /// 残りのcurrentBall数
    /// </summary>
    [System.NonSerialized]
    public int remainingBalls;
    [System.NonSerialized]
    public GameObject currentBall;
    [System.NonSerialized]
    public BallController currentBallController;
    [System.NonSerialized]
    public int ballThrowRaycastMaskFloor;
    /// <summary>
    /// 指を離した時に projectletがコライダーと衝突したかどうか検証するコライダー
    /// </summary>
    [System.NonSerialized]
    public GameObject ballThrowRayFloor;


    /// <summary>
    /// Holds inactive balls in child order; Dequeue removes them and nothing here adds them back.
    /// </summary>
    Queue<GameObject> ballQueue = new Queue<GameObject>();
    int ballsMax;
    GameController gameController;


    public int CurrentStageBallsMax() {
        return ballsMax;
    }

    /// <summary>
    /// Resetするときに呼び出される
    /// </summary>
    public void InitBalls() {
        //ボールを連想配列にドラッグ&ドロップする処理がいらなくなった
        foreach (Transform o in transform) {
            // Children come in hierarchy order, which is the order Awake created them in.
            ballQueue.Enqueue(o.gameObject);
            o.gameObject.SetActive(false);
            //ボールの上に乗せる数字の入れ物を作成
            CreateBallText(o.gameObject);
        }
    }

    void InitBall() {
        // Dequeue on an empty queue throws, so SetupNextBall checks the count before calling this.
        currentBall = ballQueue.Dequeue();
        currentBall.SetActive(true);
        currentBallController = currentBall.GetComponent<BallController>();

        //この関数はBallControllerにある。
        currentBallController.ResetBall();
        currentBallController.HideNameText();
    }

    public Vector3 MovedDistance() {
        return currentBallController.MovedDistance();
    }

    /// <summary>
    /// 次ターンに移行するときにこの関数が呼び出される。
    /// 次はBallControllerを見に行ってください。
    /// </summary>
    public void SetupNextBall() {
        //Q:何でここの条件で処理を中断させるの？
        //A:もうボールが保留中のリストが空だから。
        if (ballQueue.Count <= 0) {
            return;
        }
        if (currentBall) {
            // The previous ball is destroyed before the next one replaces it, and its OnDestroy
            // also removes its label.
            Destroy(currentBall);
        }
        remainingBalls--;
        InitBall();
    }

    public void StopBall() {
        if (currentBall) {
			//待機中のボールは、静止するだけでは不確か。
            currentBall.GetComponent<BallController>().HideNameText();
            //単純に非表示にする
            currentBall.SetActive(false);
        }
    }

	/// <summary>
	/// ボールにアタッチされているボールコントローラーを起動させる
	/// これは非推奨のコーディングで、awake関数ではなくManualInitに集約しました
	/// </summary>
    void Awake() {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();

        //BallManagerの子孫としてボールを生成している。
        InstantiateBalls();
        // Counted after InstantiateBalls, so ballsMax and remainingBalls both equal the list
        // length.
        remainingBalls = ballTypes.Length;
        ballsMax = remainingBalls;
        ballThrowRayFloor = GameObject.Find("BallThrowRayFloor");
        ballThrowRaycastMaskFloor = LayerMask.NameToLayer("BallThrowRayFloor");
    }

    void Start() {
        // Start runs after every Awake; grounding first means the start positions recorded next,
        // and later used by ResetBall, are the grounded ones.
        MoveToGround();
        SetBallsStartPosition();
    }

    void InstantiateBalls() {
        foreach (Consts.BallTypes type in ballTypes) {
            string path = Consts.BallPrefabPath(type);
            GameObject prefab = (GameObject)Resources.Load(path);
            GameObject clone = Instantiate(prefab);
            // Passing false keeps the prefab's local position, rotation and scale relative to this
            // object.
            clone.transform.SetParent(transform, false);

            //ボールの初期化を行う処理。
            clone.GetComponent<BallController>().ManualInit();
        }
    }

    void MoveToGround() {
        //ballmanagerのy軸を0に設定して、地面に置くような感じ
        CommonFuncs.FitGround(gameObject, true);
    }

    void SetBallsStartPosition() {
        foreach (Transform o in transform) {
            BallController ballController = o.gameObject.GetComponent<BallController>();
            ballController.SetStartPosition();
        }
    }
    /// <summary>
    /// ボールの上に数字を乗せる処理
    /// </summary>
    /// <param name="ballObj"></param>
    void CreateBallText(GameObject ballObj) {
        //font等を設定した
        GameObject wrapper = gameController.uiManager.CreateNameText(ballObj.transform);
        UnityEngine.UI.Text text = wrapper.GetComponent<UnityEngine.UI.Text>();
        
        text.text = Consts.HighCameraBall() + "\n↓";
        text.color = Color.cyan;

        ballObj.GetComponent<BallController>().nameText = wrapper;
        // The label stays hidden until BallController.ShowNameText.
        wrapper.SetActive(false);
    }
}
