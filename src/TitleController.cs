/*
 * Runs the title scene. Start shows the house banner, logs in to rankings once per app run and
 * makes sure a Round1Controller exists. It hands that controller ShowRound1StartBanner so the
 * challenge banner can appear later. Buttons fade to stage select, how-to or the game, switching
 * the banner ad first. LateUpdate only follows the fades. States is an enum here, cast to and from
 * the int State.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleController : StatableMonoBehaviour {
	private enum States {
		FadeIn,
		Ready,
		Idle,
		FadeOut,
		Exit
	}

	/// <summary>
	/// Static, so it stays true when the scene loads again; only the first visit logs in from
	/// Start.
	/// </summary>
	static bool triedLogin = false;
	
	public GameObject  newBadgeImage;

	public UnityEngine.UI.ToggleGroup toggleGroup;
	public UnityEngine.UI.Toggle toggleSmartPhone;
	public UnityEngine.UI.Toggle toggleTablet;
	
	/// 大会バナー
	GameObject round1StartBanner;
	
	public void ShowRound1StartBanner() {
		CommonFuncs.Log("ShowRound1StartBanner");
		round1StartBanner.GetComponent<PopupUI>().Show();
	}
	
	/// 大会バナー専用関数群(ここから)
	void Awake(){
		newBadgeImage.SetActive(false);

		SetupRound1Banner();
	}
	
	void SetupRound1Banner(){
		
		
		GameObject canvasObject = GameObject.Find("TitleCanvas");
		GameObject canvasAreaObj = canvasObject.transform.FindChild("CanvasArea").gameObject;
		round1StartBanner = canvasAreaObj.transform.FindChild("R1StartBanner").gameObject;
		// Hidden until Round1Controller calls ShowRound1StartBanner.
		round1StartBanner.SetActive(false);
	}
	
	/// 大会バナー専用関数群(ここまで)
	
	void Start() {
		AdvertiseController.Instance.ManualInit();
		// ここでバナーを入れ替えよう
		AdvertiseController.Instance.ShowAdfurikunBannerAd(false);
		AdvertiseController.Instance.ShowHouseBanner(true);
		
		if(!triedLogin){
			triedLogin = true;
			RankingUtility.Login();
		}

		Round1Controller.TryCreateRound1Controller();
		// OnDestroy sets this callback back to null when the scene goes away.
		Round1Controller.Instance.SetTitleSceneCallback(ShowRound1StartBanner);
		Round1Controller.Instance.TryReInitFromTitleScene();
		
	}
	
	void OnDestroy() {
		if(Round1Controller.Instance){
			Round1Controller.Instance.SetTitleSceneCallback (null);
		}
	}

	protected void LateUpdate() {
		switch((States)State) {
			case States.FadeIn:
				if(SceneFade.IsFadeEnd()) {
					State = (int)States.Ready;
				}
				
				break;
			
			case States.Ready:
				State = (int)States.Idle;
				break;
				
			case States.Idle:
				break;

			case States.FadeOut:
				if(SceneFade.IsFadeEnd()) {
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
	
	/// <summary>
	/// Swaps the house banner for the other banner ad; used by the stage select and Round1 start
	/// buttons.
	/// </summary>
	void ChangeBannerAdvertise(){
		AdvertiseController.Instance.InitAdfurikun();
		// ここでバナーを入れ替えよう
		AdvertiseController.Instance.ShowAdfurikunBannerAd(true);
		AdvertiseController.Instance.ShowHouseBanner(false);
	}

	public void OnStartButtonClicked() {
		if(SceneFade.LoadLevel("StageSelect", 0.5f)) {
			ChangeBannerAdvertise();
			GameSound.SeOk();
			State = (int)States.FadeOut;
		}
	}
	
	public void OnRankingButtonClicked() {
		GameSound.SeOk();
		// ここでUnsignで入っている人にもあとからランキング入りを実現するため、再度ログイン。
		RankingUtility.Login();
		RankingUtility.ShowLeaderboardUI();
	}
	
	public void OnHowToButtonClicked() {
		if(SceneFade.LoadLevel("HowTo", 0.5f)) {
			// ここでバナーを入れ替えよう
			AdvertiseController.Instance.ShowAdfurikunBannerAd(true);
			AdvertiseController.Instance.ShowHouseBanner(false);
			GameSound.SeOk();
			HowToController.backToTitle = true;
			State = (int)States.FadeOut;
		}
	}

	public void OnSelmevanButtonClicked() {
		GameSound.SeOk();
		Application.OpenURL("http://api.studio.example/app_android/index.html");
	}
	public void OnRound1StartButtonClicked(){
		// Does nothing until the fade-in ends; after that the state goes to FadeOut following
		// either load attempt.
		if(!SceneFade.IsFadeEnd()) {
			return;
		}
		ChangeBannerAdvertise();
		GameController.needLoadStage = true;
		
		GameSound.StopBgm();
		
		GameSound.SeOk();
		GameController.isRound1Challenge = true;
		// The first challenge goes through the Round1HowTo scene; later ones load the game
		// directly with the Round1 values reset.
		if(SaveDataManager.IsRound1HowToSceneShown()) {
			if(SceneFade.LoadLevel("Game", 0.5f)) {
				GameController.needLoadStage = true;
				GameController.InitRound1Values();
			}
		} else {
			if(SceneFade.LoadLevel("Round1HowTo", 0.5f)) {
				HowToController.backToTitle = false;
			}
		}
		State = (int)States.FadeOut;

	}
}
