/*
 * Runs the result screen after a Round1 challenge. Start reads the static resultData, saves a new
 * high score if the run was cleared, and shows the score. It then finds the two popups, registers
 * ShowWindow with Round1Controller and asks it to report the score. LateUpdate waits for the
 * fade-in, then for the report. ShowWindow or a 12-second timeout opens a popup. OK or give-up
 * leads to ForFinish, where a tap loads the title scene; retry reports again after 1.5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class Round1ResultController : StatableMonoBehaviour {

	/// <summary>
	/// Static, so values set before the scene change are still there when Start reads them.
	/// </summary>
	public static Round1ResultController.ResultData resultData = new Round1ResultController.ResultData();	

	public static bool backToTitle = true;
	
	public GameObject newRecordText;
	public GameObject scoreValueText;
	public GameObject perfectText;
	public GameObject downPinsText;
	
	private int stageScore;
	
	private bool isNewRecord;
	
	private class States {
		public const int FadeIn = 0;
		public const int Ready = 1;
		public const int WaitReportingScore = 2;
		public const int ShowSucceedWindow = 3;
		public const int ShowFailWindow = 4;
		public const int ForFinish = 5;
		public const int FadeOut = 6;
		public const int Exit = 7;
	}

	/// <summary>
	/// result starts as None, which IsGameClear counts as not cleared.
	/// </summary>
	public class ResultData {
		public enum Results {
			None,
			GameClear,
			GameOver
		}

		public int score;
		public Results result;

		public void GameClear() {
			result = Results.GameClear;
		}

		public void GameOver() {
			result = Results.GameOver;
		}

		public bool IsGameClear() {
			return (result == Results.GameClear);
		}
	}

	GameObject round1ReportedScoreWindow;
	GameObject round1ReportErrorWindow;

	public void ShowWindow(bool bShowSuccessWindow) {
		if(bShowSuccessWindow){
			ShowRound1ReportedWindow();
		}else{
			ShowRound1ReportErrorWindow();
		}
	}

	public void ShowRound1ReportedWindow() {
		round1ReportedScoreWindow.GetComponent<PopupUI>().Show();
		State = States.ShowSucceedWindow;	
	}
	public void HideRound1ReportedWindow() {
		round1ReportedScoreWindow.GetComponent<PopupUI>().Hide();
	}

	public void ShowRound1ReportErrorWindow() {
		round1ReportErrorWindow.GetComponent<PopupUI>().Show();
		State = States.ShowFailWindow;
		
	}
	public void HideRound1ReportErrorWindow() {
		round1ReportErrorWindow.GetComponent<PopupUI>().Hide();
	}
	
	protected void Start() {
	    CommonFuncs.LogClear();		// チートすればわかるフラグの情報を消す
	    GameSound.SeResult();

		//大会の最高得点を取る
	    stageScore = resultData.score;
		UpdateRound1HighScore();
		
		ShowTexts();

		// Unityはアセットをシーン切り替わっても消さないので、明示的にUnloadUnusedAssets.
		Resources.UnloadUnusedAssets();
		
		SetupJalnerel();
		
		ReportScore();
		
	}
	
	void SetupJalnerel(){
		GameObject canvasObject = GameObject.Find("Round1ResultCanvas");
		GameObject canvasAreaObj = canvasObject.transform.FindChild("CanvasArea").gameObject;
		round1ReportedScoreWindow = canvasAreaObj.transform.FindChild("R1ReportedScoreWindow").gameObject;
		round1ReportedScoreWindow.SetActive(false);
		round1ReportErrorWindow = canvasAreaObj.transform.FindChild("R1ReportErrorWindow ").gameObject;
		round1ReportErrorWindow.SetActive(false);
		
		// Registered before Start calls ReportScore. OnDestroy clears it so Round1Controller is
		// left holding no callback into this object.
		Round1Controller.Instance.SetResultSceneCallback(ShowWindow);
	}
	
	void OnDestroy() {
		if(Round1Controller.Instance){
			Round1Controller.Instance.SetResultSceneCallback (null);
		}
	}
	
	void UpdateRound1HighScore(){
		if(resultData.IsGameClear()){
			int highScore = SaveDataManager.LoadRound1ChallengeHighScore();
			// Only a cleared run can set a record, and only with a strictly higher score; a tie
			// does not count.
			if(stageScore > highScore){
				isNewRecord = true;
				SaveDataManager.SaveRound1ChallengeHighScore(stageScore);
			}
			
		}
	}
	
	void ShowTexts() {
		// Depends on UpdateRound1HighScore running first to set isNewRecord.
		if(!isNewRecord){
			newRecordText.SetActive(false);
		}
		
		scoreValueText.GetComponent<Text>().text = stageScore.ToString();
	}
	
	protected void LateUpdate() {
		switch(State) {
			case States.FadeIn:
				if(SceneFade.IsFadeEnd()) {
					State = States.Ready;
				}
				
				break;
				
			case States.Ready:
				// Retry also returns here, so waiting starts again on the next frame.
				State = States.WaitReportingScore;
				break;
			case States.WaitReportingScore:
				StateTime += Time.deltaTime;
				// Opening the failure popup leaves this state, so the timeout fires once per wait.
				if(StateTime > 12.0f) {
					ShowRound1ReportErrorWindow ();
				}
				break;
			
			case States.ShowSucceedWindow:
			case States.ShowFailWindow:
			case States.ForFinish:
				break;
				
			case States.FadeOut:
				if(SceneFade.IsFadeEnd()) {
					State = States.Exit;
				}
				
				break;
			
			case States.Exit:
				break;
				
			default:
				CommonFuncs.Log(this + "LateUpdate switch default Error");
				break;
		}
	}
	
	void ReportScore(){
		if(Round1Controller.Instance){
			Round1Controller.Instance.ReportScore(stageScore);
		}else{
			CommonFuncs.Log("result No Round1Controller.Instance" );

		}
	}
	
	void GoToTitleScene() {
		// Stops a second load once the fade-out has started.
		if(State == States.FadeOut) {
			return;
		}

		// The ads and the state change only happen if LoadLevel accepted the request.
		if(SceneFade.LoadLevel("Title", 0.5f)) {
			AdvertiseController.Instance.ShowRectangle(false);
			AdvertiseController.Instance.ShowAdfurikunIntersAd();
			State = States.FadeOut;
		}
	}

	public void OnTouchPanelClicked() {
		if(State == States.ForFinish) {
			GoToTitleScene();
		}
	}

	public void OnSNSButtonClicked() {
		string text = "";
		if(Application.systemLanguage == SystemLanguage.Japanese){
			text = "【"+AppConfig.Instance.AppName()+"】ピンパーク大会開催中！ ";
		}else{
			text = "["+AppConfig.Instance.AppName()+"]"
				+"SCORE:"+stageScore;
		}

		text += " " + AppConfig.TwitterHash;
		SocialConnector.Share(
			text,
			"http://apps.studio.example/bowling");
	}
	
	/// <summary>
	/// Shows the rectangle ad and allows OnTouchPanelClicked to go to the title.
	/// </summary>
	private void Finish() {
		AdvertiseController.Instance.ShowRectangle(true);
		State = States.ForFinish;
	}

	public void OnOKButtonClicked() {
		HideRound1ReportedWindow ();
		Finish ();
	}
	
	public void OnGoToRound1AppButtonClicked() {
		Application.OpenURL("lansadexbrowser://");
	}
	
	public void OnRetryButtonClicked() {
		HideRound1ReportErrorWindow();
		// Invoke calls ReportScore by name after 1.5 s; meanwhile the state goes back through
		// Ready to waiting.
		Invoke("ReportScore",1.5f);
		State = States.Ready;
	}
	public void OnGiveupButtonClicked() {
		HideRound1ReportErrorWindow();
		Finish ();
	}

}
