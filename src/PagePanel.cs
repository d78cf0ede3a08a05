/*
 * Lays out two pages of stage buttons and flips between them by swipe or arrow buttons.
 * CreateStageButtons builds 5×4 buttons per page from save data, with number sprites, clear,
 * perfect and gift marks, and star effects. Update runs two states. When Idle, a released touch
 * picks the nearest page and sets a snap target. When Moving, the panel eases toward that target
 * and goes back to Idle on arrival. Every page change updates currentPage, targetPosition and the
 * arrows together.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PagePanel : StatableMonoBehaviour {

	public GameObject prefabStageButton;
	public GameObject stageSelectController;
	public GameObject pageBackButton;
	public GameObject pageNextButton;
	public GameObject effectStarLightPrefab;

	class States {
		public const int Idle = 0;
		public const int Moving = 1;
	}

	/// <summary>
	/// 2 pages × 4 rows × 5 columns makes 40 buttons, so stage i sits on page i / 20.
	/// </summary>
	const int NumColumns = 5;
	const int NumRows = 4;
	const int NumPages = 2;
	const float PagePanelWidth = 1280;

	// ページが切り替わるスピード
	[SerializeField]
	[Range(1, 50)]
	public float smooth = 10;
	Vector2 targetPosition;
	bool dragging = false;

	RectTransform rt;
	int currentPage = 0;

	void Awake() {
		// PagePanelWidth の致示
		rt = GetComponent<RectTransform>();
		rt.sizeDelta = new Vector2(PagePanelWidth,AppConfig.UIHeight);
		
		// Opens on the page of the last chosen stage, so index 25 gives page 1. Starting in Moving
		// lets Update slide the panel there.
		currentPage = StageSelectController.lastStageSelect / 20;
		currentPage = Mathf.Clamp(currentPage, 0, 1);
		targetPosition = GetSnapPosition();
		UpdatePageButtons(true);
		
		if(currentPage != 0){
			State = States.Moving;
		}else{
			State = States.Idle;
		}
	}


	public void CreateStageButtons() {
		Sprite[] sprites = Resources.LoadAll<Sprite>("StageSelect/jp/StageSelectSprites");
		int numStageOpen = SaveDataManager.NumOpenedStages();
		
		for(int page = 0 ; page < NumPages ; page++){
			for(int row = 0 ; row < NumRows ; row++){
				for(int col = 0 ; col < NumColumns ; col++){
					// Flat index: page 1, row 2, col 3 gives 20 + 10 + 3 = 33. It is declared
					// inside the loop, so each click listener captures its own value.
					int i = page*NumRows*NumColumns + row*NumColumns + col;
					GameObject obj = GameObject.Instantiate(prefabStageButton);
					obj.transform.SetParent(this.transform, false);
					
					Button button = obj.GetComponent<Button>();
					
					button.onClick.AddListener(() => {
						stageSelectController.GetComponent<StageSelectController>().OnStageButtonClicked(i);
					});

					Vector2 size = obj.GetComponent<RectTransform>().sizeDelta;
					// x is half the width, plus 36, plus 116 per column, shifted one UI width per
					// page. y steps down 168 per row from 840, so each button's top edge sits on
					// its row line.
					float posX = (size.x *0.5f) + 36 + (58*col)*2 + (page*AppConfig.UIWidth);
					float posY = (840 - (168*row)) - (size.y*0.5f);
					obj.transform.localPosition = new Vector2(posX,posY);
					
					// Names are 1-based and padded to two digits, so index 4 gives select_num_05.
					// Locked stages keep the prefab image and cannot be clicked.
					if(i < numStageOpen) {
						Image image = obj.GetComponent<Image>();
						string num = (i+1).ToString();
						string spriteName = "select_num_" + num.PadLeft(2, '0');
						image.sprite = CommonFuncs.LoadSpriteFromArray(sprites, spriteName);
						image.SetNativeSize();
						
					} else {
						button.interactable = false;
					}
					
					GameObject imageGroup = obj.transform.FindChild("ImageGroup Panel").gameObject;
					
					//クリア
					bool clear = SaveDataManager.IsClearedStage(i);
					GameObject clearObject =  imageGroup.transform.FindChild("StageCleared Image").gameObject;
					clearObject.SetActive(clear);
					
					//クリアマーク
					bool stagePerfect = SaveDataManager.IsStagePerfect(i);
					if(stagePerfect){
						// 三角から　丸の画像へ変える
						Image ClearImage = clearObject.GetComponent<Image>();
						ClearImage.sprite = CommonFuncs.LoadSpriteFromArray(sprites, "select_icon_perfect");
						ClearImage.SetNativeSize();
					}

					//プレゼント
					bool opened = SaveDataManager.IsStageGiftBoxOpened(i);
					GameObject GiftObj =  imageGroup.transform.FindChild("GiftBox Image").gameObject;
					GiftObj.SetActive (opened);
					
					if(stagePerfect){
						GameObject objLight = GameObject.Instantiate(effectStarLightPrefab);
						objLight.transform.SetParent(obj.transform, false);
						EffectStarLightController star = objLight.GetComponent<EffectStarLightController>();
						// 4 stars at radius 56 with a 0.5 s lifetime; they loop because the loop
						// argument defaults to true.
						star.ManualInitAndStart(4,56,0.5f);
						
					}
				}
			}
		}
	}

	void Update() {
		switch(State) {
			case States.Idle:
				// A released touch picks the page again from wherever the panel was left, then
				// starts easing toward it.
				if(GameInput.IsEnded()) {
					UpdatePageIndex();
					targetPosition = GetSnapPosition();
					UpdatePageButtons();
					State = States.Moving;
				}
				break;

			case States.Moving:
				// Each frame closes a share of the gap equal to smooth × deltaTime, about 16% at
				// 10 and 60 fps, so the panel slows near the target. Once it is under 1 unit away,
				// it snaps exactly and the move ends.
				rt.anchoredPosition = Vector2.Lerp(rt.anchoredPosition, targetPosition, smooth * Time.deltaTime);

				if(Vector3.Distance(rt.anchoredPosition, targetPosition) < 1) {
					rt.anchoredPosition = targetPosition;
					State = States.Idle;
				}

				break;

			default:
				Debug.LogError(this + "Update switch default Error");
				break;
		}
	}

	void UpdatePageIndex() {
		// Adds 300 units in the drag direction before rounding. A drag more than UIWidth/2 − 300
		// away from the current snap point therefore flips the page. The result is clamped to page
		// 0 or 1.
		float startSnapPosition = -(currentPage*AppConfig.UIWidth);
		
		float currentPagePosi = rt.anchoredPosition.x;
		float touchPadding = 300;
		if(currentPagePosi < startSnapPosition){
			touchPadding *= -1.0f;
		}
	
		float posX = rt.anchoredPosition.x + touchPadding;
		int newPage =  Mathf.RoundToInt((-posX)  / AppConfig.UIWidth);
		currentPage = Mathf.Clamp(newPage, 0, 1);
	}

	Vector2 GetSnapPosition() {
		return new Vector2(-(currentPage*AppConfig.UIWidth), rt.anchoredPosition.y);
	}

	/// <summary>
	/// The arrow with nowhere to go hides after 0.1 s, or at once with noWait. Any page other than
	/// 0 or 1 shows both arrows.
	/// </summary>
	void UpdatePageButtons(bool noWait = false) {
		if(currentPage == 0) {
			if(noWait){
				pageBackButton.SetActive(false);
			}else{
				StartCoroutine(PageButtonSetActiveFalse(pageBackButton));
			}
			pageNextButton.SetActive(true);
			
		} else if(currentPage == 1) {
			pageBackButton.SetActive(true);
			if(noWait){
				pageNextButton.SetActive(false);
			}else{
				StartCoroutine(PageButtonSetActiveFalse(pageNextButton));
			}
		} else {
			pageBackButton.SetActive(true);
			pageNextButton.SetActive(true);
		}
	}

	IEnumerator PageButtonSetActiveFalse(GameObject button){
		yield return new WaitForSeconds(0.1f);
		// Scale is reset to 1 before hiding, so the button comes back at normal size.
		button.transform.localScale = new Vector3(1,1,1);
		button.SetActive(false);
		yield return null;
	}

	void ChangePageByButton(int page) {
		currentPage = page;
		targetPosition = GetSnapPosition();
		UpdatePageButtons();
		State = States.Moving;
	}

	void BackPage() {
		// Page buttons do nothing while the panel is still sliding.
		if(State != States.Idle) {
			return;
		}

		if(currentPage-1 < 0) {
			return;
		}
		
		GameSound.SeOk();
		ChangePageByButton(currentPage - 1);
	}

	void NextPage() {
		if(State != States.Idle) {
			return;
		}

		if(currentPage+1 > NumPages) {
			return;
		}
		GameSound.SeOk();

		ChangePageByButton(currentPage + 1);
	}


	public void OnPageBackButtonClicked() {
		BackPage();
	}

	public void OnPageNextButtonButtonClicked() {
		NextPage();
	}

}
