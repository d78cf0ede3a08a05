/*
 * Sets up the stage select scene. Awake unlocks stages in save data before PagePanel builds
 * buttons from that data. LateUpdate fades in, shows the unlock popup once if stages were just
 * opened, then idles until a button starts a scene change. lastStageSelect is static: it keeps the
 * chosen stage across scenes and tells PagePanel which page to open on. The popup turns the
 * background scroll rect off, and the end of the hide tween turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectController : StatableMonoBehaviour {
	public static int lastStageSelect = 0;
	
	public GameObject backGroundImage;
	
	public GameObject pagePanel;
	
	public GameObject popupWindowPanel;
	public GameObject popupWindowImage;

	bool needShowDialog = false;
	
	private class States
	{
		public const int FadeIn = 0;
		public const int Ready = 1;
		public const int Idle = 2;
		public const int FadeOut = 3;
		public const int Exit = 4;
	}
	
	UnityEngine.UI.ScrollRect scrollRect;
	
	/// <summary>
	/// Any stage at or past NumStage becomes 39, the last button on the two pages.
	/// </summary>
	public static void NeedFirstCursorAt(int stage) {
		int num = stage;
		if(num >= AppConfig.NumStage) {
			//40ステージ以上は セレクトページを超えるからだめ。
			num = 39;
		}
		lastStageSelect = num;
	}
	
	protected void Awake() {
		// Must run before CreateStageButtons, which reads the opened count to decide which buttons
		// are active.
		OpenStage();
		pagePanel.GetComponent<PagePanel>().CreateStageButtons();
		popupWindowPanel.SetActive(false);
	}
	
	void OpenStage(){
		/// とりあえず最初の１０ステージは開ける
		for(int i = 0 ; i < 10 ; i++){
			// Only unopened stages are touched, so scores already saved for the first ten are
			// kept.
			if(!SaveDataManager.IsOpenedStage( i )){
				SaveDataManager.OpenStageWithScoreZero(i);
			}
		}
		/// 現状の開いたステージから５つよけいに開けるかどうか
		int numOpenedStages = SaveDataManager.NumOpenedStages();
		int numOpenedButNotClearedStages = SaveDataManager.NumOpenedButNotClearedStages();
		// Five more stages open when at most five opened stages are uncleared and five still fit
		// within NumStage. For example, 10 open with 3 uncleared opens indices 10–14 and flags the
		// popup.
		if(numOpenedButNotClearedStages <= 5 && (numOpenedStages+5) <= AppConfig.NumStage){
			needShowDialog = true;
			for(int i = numOpenedStages ; i < numOpenedStages+5 ; i++){
				SaveDataManager.OpenStageWithScoreZero(i);
			}
		}
		
	}

	protected void Start() {
		scrollRect = backGroundImage.GetComponent<UnityEngine.UI.ScrollRect> ();
		if(GameSound.IsBgmPlaying()){
		}else{
			GameSound.BgmStageSelect();
		}
	}

	protected void LateUpdate() {
		switch(State) {
			case States.FadeIn:
				if(SceneFade.IsFadeEnd()) {
					State = States.Ready;
				}
				
				break;
			
			case States.Ready:
				if(needShowDialog){
					ShowPopupWindow();
				}
				State = States.Idle;
				break;
				
			case States.Idle:
				break;

			case States.FadeOut:
				if(SceneFade.IsFadeEnd()) {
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

	void ShowPopupWindow(){
		// Scrolling stays off until EndHidePopupWindow, which iTween calls by name when the hide
		// tween ends.
		scrollRect.enabled = false;
		popupWindowPanel.SetActive(true);
		iTween.ScaleFrom(popupWindowImage,
		 	iTween.Hash(
			"scale", new Vector3(0.2f, 0.2f, 1.0f),
			"islocal",true,
			"time", 0.15f,
			"easeType",iTween.EaseType.easeOutSine));
	}
	
	void HidePopupWindow(){
		iTween.ScaleTo(popupWindowImage,
		 	iTween.Hash(
			"scale", new Vector3(0.2f, 0.2f, 1.0f),
			"islocal",true,
			"time", 0.2f,
			"oncomplete", "EndHidePopupWindow",
			"oncompletetarget", gameObject, 
			"easeType",iTween.EaseType.easeInSine));
	}

	void EndHidePopupWindow() {
		popupWindowPanel.SetActive(false);
		scrollRect.enabled = true;
	}

	public void OnGoToTitleButtonClicked() {
		if(SceneFade.LoadLevel("Title", 0.5f)) {
			GameSound.StopBgm();
			GameSound.SeOk();
			State = States.FadeOut;
		}
	}
	
	public void OnStageButtonClicked(int index) {
		// Clicks before the fade-in and popup check finish, or after a scene change has begun, are
		// ignored.
		if(State != States.Idle) {
			return;
		}
		
		// ここでフラグをtrueにしないと、再トライの時に面が読まれない
		GameController.needLoadStage = true;

		if(SaveDataManager.IsHowToSceneShown()) {
			if(SceneFade.LoadLevel("Game", 0.5f)) {
				GameSound.StopBgm();
				GameSound.SeOk();
				// The choice is recorded only when LoadLevel accepted the load.
				lastStageSelect = index;
				GameController.currentStage = index;
				State = States.FadeOut;
			}
		} else {
			if(SceneFade.LoadLevel("HowTo", 0.5f)) {
				GameSound.StopBgm();
				GameSound.SeOk();
				HowToController.backToTitle = false;
				lastStageSelect = index;
				GameController.currentStage = index;
				State = States.FadeOut;
			}
		}
	}

	public void OnCollectionButtonClicked() {
		if(SceneFade.LoadLevel("Collection", 0.5f)) {
			GameSound.SeOk();
			State = States.FadeOut;
		}
	}
	

	public void OnPopupWindowClicked() {
		HidePopupWindow();
	}

}
