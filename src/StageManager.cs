/*
 * Registers a stage's pins and gift boxes at setup and tracks which ones remain. Awake caches the
 * child groups and may set the current stage; ManualInitStageObjects must be called afterwards to
 * scan the hierarchy and assign pin update groups. A fallen pin moves from its live list to a
 * destroy queue, and DestroyDownPins destroys the queue in one batch. Down counts are the fixed
 * maxima minus what remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageManager : MonoBehaviour {

	/// <summary>
	/// Number of pins per update group used by GroupingPins.
	/// </summary>
	private const int GroupSize = 50;

	public int	stageNumber;
	public bool isRound1Stage = false;
	/// <summary>
	/// Static and created on first use; OnDestroy clears it so the next stage builds a new one.
	/// </summary>
	static GameObject doneModels;

	int normalPinsMax = 0;
	int redPinsMax = 0;
	List<BowlingPinController> normalPinsList = new List<BowlingPinController>();
	List<RedBowlingPinController> redPinsList = new List<RedBowlingPinController>();
	List<BowlingPinController> normalPinsToDestroyList = new List<BowlingPinController>();
	List<RedBowlingPinController> redPinsToDestroyList = new List<RedBowlingPinController>();
	int groupCounter = 0;

	int giftBoxesMax = 0;
	List<GiftBoxController> giftBoxesList = new List<GiftBoxController>();

	GameController gameController;

	GameObject areaTriggers;
	GameObject balls;
	GameObject dynamicObjects;

	public static GameObject GetDoneModels() {
		// Unity's destroyed-object check means this also rebuilds after the object has been
		// destroyed.
		if (doneModels) {
			return doneModels;
		}
		GameObject stageRoot = GameObject.Find("StageRoot");
		doneModels = new GameObject("DoneModels");
		doneModels.transform.SetParent(stageRoot.transform, false);
		return doneModels;
	}

	void Awake() {
		gameController = GameController.Instance;
		if (!GameController.needLoadStage) {
			// stageNumber is 1-based and currentStage is 0-based, so stage 3 stores 2.
			GameController.currentStage = stageNumber - 1;
		}

		areaTriggers = transform.FindChild("AreaTriggers").gameObject;
		areaTriggers.SetActive(true);
		balls = transform.FindChild("Balls").gameObject;
		balls.SetActive(true);
		// DynamicObjects is only looked up here; its active state is left as it is.
		dynamicObjects = transform.FindChild("DynamicObjects").gameObject;
	}

	public void ManualInitStageObjects() {
		InitObjectInParent(transform);
		// Grouping must follow the scan because it reads the pin totals the scan builds.
		GroupingPins();
	}

	// Pins.

	public int NumAllPinsMax() {
		return normalPinsMax + redPinsMax;
	}

	public int NumAllPinsDown() {
		// For example, a normal max of 10 with 7 left and a red max of 2 with 1 left gives 3 + 1 =
		// 4.
		int numNormalPinsDown = normalPinsMax - normalPinsList.Count;
		int numRedPinsDown = redPinsMax - redPinsList.Count;
		return numNormalPinsDown + numRedPinsDown;
	}

	public bool IsPerfect() {
		return IsAllRedPinsDown() && IsAllNormalPinsDown();
	}

	public bool IsAllNormalPinsDown() {
		return normalPinsList.Count == 0;
	}

	public bool IsAllRedPinsDown() {
		return redPinsList.Count == 0;
	}

	public bool IsEnableRedPinEffect() {
		return redPinsList.Count < 10;	// Effect can work only when (10 - 1 ~ 1) are remain.
	}

	public int NumRedPinsRemain() {
		return redPinsList.Count;
	}

	public int NumRedPinsDown() {
		return redPinsMax - NumRedPinsRemain();
	}

	public int NumNormalPinsDown() {
		return normalPinsMax - normalPinsList.Count;
	}

	public void NormalPinDown(BowlingPinController ctrl) {
		normalPinsList.Remove(ctrl);
		// Queued rather than destroyed here; DestroyDownPins removes it later.
		normalPinsToDestroyList.Add(ctrl);
	}

	public void RedPinDown(RedBowlingPinController ctrl) {
		// Removing it from the live list is what lowers NumRedPinsRemain and raises the down
		// counts.
		redPinsList.Remove(ctrl);
		redPinsToDestroyList.Add(ctrl);
		gameController.uiManager.ShowMessage(Consts.RedPinFellDown());
		gameController.uiManager.EffectNice();
	}

	/// <summary>
	/// Clears both queues after destroying, so a second call does nothing until more pins fall.
	/// </summary>
	public void DestroyDownPins() {
		foreach (BowlingPinController ctrl in normalPinsToDestroyList) {
			Destroy(ctrl.gameObject);
		}
		normalPinsToDestroyList.Clear();

		foreach (RedBowlingPinController ctrl in redPinsToDestroyList) {
			Destroy(ctrl.gameObject);
		}
		redPinsToDestroyList.Clear();
	}

	public void ResetPins() {
		// Only pins still standing are reset; pins waiting in the destroy queues are not.
		foreach (BowlingPinController ctrl in normalPinsList) {
			ctrl.Reset();
		}
		foreach (RedBowlingPinController ctrl in redPinsList) {
			ctrl.Reset();
		}
	}

	// GiftBoxes.

	public void FigureBoxDown(GiftBoxController ctrl) {
		giftBoxesList.Remove(ctrl);
	}

	public bool isGiftBoxExist() {
		// Uses the count taken at setup, so it stays true after every box has been collected.
		return giftBoxesMax > 0;
	}

	public bool isGiftBoxesGotAll() {
		return giftBoxesList.Count == 0;
	}

	// AreaTriggers

	public void ResetAreaTriggers() {
		foreach (Transform child in areaTriggers.transform) {
			// Every child of AreaTriggers is expected to have an AreaTriggerBase component.
			AreaTriggerBase areaTrigger = child.gameObject.GetComponent<AreaTriggerBase>();
			areaTrigger.Reset();
		}
	}

	// Privates.

	void InitObjectInParent(Transform parentTransform) {
		// Inactive children are skipped along with their whole subtree.
		foreach (Transform child in parentTransform) {
			GameObject childObj = child.gameObject;
			if (!childObj.activeSelf) {
				// All objects disable. do not handle.
				continue;
			}
			switch (childObj.tag) {
				case "Pin":
					InitBowlingPin(childObj);
					break;
				case "GiftBox":
					InitGiftBox(childObj);
					break;
				case "Bomb":
					break;
				case "Bumper":
					break;
				case "BlockDynamic":
					break;
				default:
					// Tagged objects are never searched inside; only other objects that have
					// children are descended into.
					if (child.transform.childCount > 0) {
						InitObjectInParent(child);
					}
					break;
			}
		}
	}

	void InitBowlingPin(GameObject go) {
		BowlingPinController ctrl = go.GetComponent<BowlingPinController>();
		// Any Pin without a BowlingPinController is counted as red, and its
		// RedBowlingPinController is what gets registered.
		if (ctrl != null) {
			// normal
			normalPinsMax++;
			normalPinsList.Add(ctrl);
		}
		else // Red Pin
		{
			redPinsMax++;
			RedBowlingPinController redCtrl = go.GetComponent<RedBowlingPinController>();
			redPinsList.Add(redCtrl);
			CreateRedPinTargetNameText(go);
		}
	}

	void CreateRedPinTargetNameText(GameObject redPin) {
		GameObject nameText = gameController.uiManager.CreateNameText(redPin.transform);
		redPin.GetComponent<RedBowlingPinController>().nameText = nameText;
		// It should be showing target name in front of PC. 
		// Other game must be showing strange point at 1st time.
		TargetNameText targetNameText = nameText.GetComponent<TargetNameText>();
		targetNameText.GetComponent<UnityEngine.UI.Text>().text = Consts.RedPin() + "\n↓";
	}

	void GroupingPins() {
		// Only normal pins get a group; with 120 pins the max is 120/50+1 = 3, and IDs run 1, 2, 0.
		foreach (BowlingPinControllerBase ctrl in normalPinsList) {
			{
				groupCounter++;
				// The divisor counts red pins as well, even though only normal pins are given a
				// group.
				ctrl.updateGroupIDMax = (NumAllPinsMax() / GroupSize) + 1;
				ctrl.updateGroupID = groupCounter % ctrl.updateGroupIDMax;
			}
		}
	}

	void InitGiftBox(GameObject go) {
		GiftBoxController ctrl = go.GetComponent<GiftBoxController>();
		giftBoxesList.Add(ctrl);
		giftBoxesMax++;

		// The label is created already bound to the box, and the box keeps a reference to it.
		GameObject nameText = gameController.uiManager.CreateNameText(ctrl.transform);
		ctrl.nameText = nameText;
		// It should be showing target name in front of PC. 
		// Other game must be showing strange point at 1st time.
		UnityEngine.UI.Text uiNameText = nameText.GetComponent<UnityEngine.UI.Text>();
		uiNameText.text = Consts.GiftBoxName() + "\n↓\n\n\n\n";
		uiNameText.color = Color.magenta;
	}

	void OnDestroy() {
		// Clears the static so GetDoneModels builds a fresh one under the next StageRoot.
		doneModels = null;
	}

}
