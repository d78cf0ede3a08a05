/*
 * On start, reads the static result data left by the game scene and updates the saved stage high
 * score, total high score and perfect flag. It then fills the texts and shows a rectangle ad.
 * LateUpdate runs a fade state machine; the touch panel returns to stage select only while idle.
 * The share button builds a score message in Japanese or English.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultController : StatableMonoBehaviour {

	/// <summary>
	/// Plain int constants so they compare directly with the int State.
	/// </summary>
	private class States {
		public const int FadeIn = 0;
		public const int Ready = 1;
		public const int Idle = 2;
		public const int FadeOut = 3;
		public const int Exit = 4;
	}

	/// <summary>
	/// Holds one run's score, pin counts and outcome for the result screen.
	/// </summary>
	public class ResultData {
		public enum Results {
			None,
			GameClear,
			GameOver
		}

		public int currentStageScore;
		public int currentStageAllPinsDown;
		public int currentStageAllPinsMax;
		public Results result;

		public void GameClear() {
			result = Results.GameClear;
		}

		public void GameOver() {
			result = Results.GameOver;
		}

		public bool IsGameClear() {
			return result == Results.GameClear;
		}

		public bool IsPerfect() {
			// Uses >=, so a cleared stage whose pin max is 0 still counts as perfect (0 >= 0).
			bool allPinsDown = currentStageAllPinsDown >= currentStageAllPinsMax;
			bool isGameClear = IsGameClear();
			return allPinsDown && isGameClear;
		}
	}

	public GameObject newRecordText;
	public GameObject scoreValueText;
	public GameObject perfectText;
	public GameObject downPinsText;

	/// <summary>
	/// Static so the game scene can fill it before this scene loads.
	/// </summary>
	public static ResultData resultData = new ResultData();
	public static bool backToTitle = true;

	int stage;
	int stageScore;
	int pinsDown;
	int pinsMax;
	int totalScore;
	bool isNewRecord;
	bool isPerfect;

	// The 1st triggered function.
	void Start() {
		GameSound.SeResult();

		// currentStage is zero-based and is used as the key for the save data.
		stage = GameController.currentStage;
		stageScore = resultData.currentStageScore;
		pinsDown = resultData.currentStageAllPinsDown;
		pinsMax = resultData.currentStageAllPinsMax;

		// Update high scores.
		UpdateStageHighScore();
		// Runs after the stage update, so a stage score saved just now is included in the total.
		UpdateTotalHighScore();
		// Update perfect flag.
		UpdateStagePerfect();

		// Must come after both updates because it reads isNewRecord and isPerfect.
		ShowTexts();

		// Free unused resource.
		Resources.UnloadUnusedAssets();

		// Show advertising.
		AdvertiseController adctrl = SingletonMonoBehaviour<AdvertiseController>.Instance;
		adctrl.ShowRectangle(true);
	}

	// Update the 1 time high score of this stage.
	void UpdateStageHighScore() {
		if (!resultData.IsGameClear()) {
			return;
		}

		int stageHighScore = SaveDataManager.LoadStageHighScore(stage);
		if (stageScore > stageHighScore) {
			SaveDataManager.SaveStageHighScore(stage, stageScore);
		}
	}

	// Update the high score of all stages.
	void UpdateTotalHighScore() {
		int highScore = SaveDataManager.LoadTotalHighScore();
		totalScore = 0;
		// sum all stages high score.
		for (int i=0; i<AppConfig.NumStage; i++) {
			int stageHighScore = SaveDataManager.LoadStageHighScore(i);
			// Stages without a positive score add nothing. For example, 100, 0 and 250 sum to 350,
			// which is a new record if the saved total is 300.
			if (stageHighScore > 0) {
				totalScore += stageHighScore;
			}
		}
		// update total score.
		if (totalScore > highScore) {
			isNewRecord = true;
			// Only a strictly higher total is saved and sent to the leaderboard; an equal total is
			// not.
			SaveDataManager.SaveTotalHighScore(totalScore);

			// Report Score
			RankingUtility.ReportScore(AppConfig.HighScoreLeaderBoardID, totalScore);
		}
	}

	// Update the perfect flag.
	void UpdateStagePerfect() {
		if (!resultData.IsPerfect()) {
			return;
		}

		isPerfect = true;
		// isPerfect is set for display even when the flag was saved on an earlier run, but the
		// save itself happens only once.
		if (SaveDataManager.IsStagePerfect(stage)) {
			return;
		}
		SaveDataManager.SaveStagePerfect(stage);
	}

	// Show scores, perfect text and new record text.
	void ShowTexts() {
		// Delete NEW!
		if (!isNewRecord) {
			newRecordText.SetActive(false);
		}

		// Delete PERFECT!!
		if (!isPerfect) {
			perfectText.SetActive(false);
		}

		// The score shown is this run's stage score, not the total.
		scoreValueText.GetComponent<Text>().text = stageScore.ToString();
		downPinsText.GetComponent<Text>().text = pinsDown.ToString() + " / " + pinsMax.ToString();
	}

	void LateUpdate() {
		switch (State) {
			case States.FadeIn:
				if (SceneFade.IsFadeEnd()) {
					State = States.Ready;
				}
				break;
			case States.Ready:
				State = States.Idle;
				break;
			case States.Idle:
				break;
			case States.FadeOut:
				if (SceneFade.IsFadeEnd()) {
					State = States.Exit;
				}
				break;
			case States.Exit:
				break;
			default:
				Debug.LogError(this + "LateUpdate switch default Error");
				break;
		}
	}

	public void OnTouchPanelClicked() {
		if (State != States.Idle) {
			return;
		}

		// If the load is refused, the state stays Idle so a later tap can try again.
		if (!SceneFade.LoadLevel("StageSelect", 0.5f)) {
			return;
		}

		// hide advertising
		AdvertiseController adctrl = SingletonMonoBehaviour<AdvertiseController>.Instance;
		adctrl.ShowRectangle(false);
		// show advertising
		adctrl.ShowAdfurikunIntersAd();

		// Leaving Idle makes further taps return early while the fade runs.
		State = States.FadeOut;
	}

	public void OnSNSButtonClicked() {
		string message;
		// Set text
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			message = "【" + AppConfig.Instance.AppName() + "】今回の記録:";
			// A cleared run appends the stage score; a failed run appends a failure word instead.
			if (resultData.IsGameClear()) {
				message += stageScore;
			}
			else {
				message += "失敗";
			}
		}
		else {
			message = "[" + AppConfig.Instance.AppName() + "]SCORE:";
			if (resultData.IsGameClear()) {
				message += stageScore;
			}
			else {
				message += "FAIL";
			}
		}
		// tags
		message += " " + AppConfig.TwitterHash;
		string url = "http://apps.example/bowling";
		// call
		SocialConnector.Share(message, url);
	}
}
