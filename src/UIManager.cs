/*
 * Facade for the in-game HUD. Awake finds named children, sets their active state and caches their
 * controller components. The public methods forward to those controllers, so callers never touch
 * the hierarchy. Awake must run before any forwarding call, since every method uses the cached
 * references.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	GameObject messagePanel;
	GameObject giveupButton;
	GameObject remainBallPanel;
	GameObject nameTextsPanel;
	GameObject numberCounterDenom;
	GameObject numberCounterNumer;
	GameObject numberCounterSlash;
	GameObject numberCounterScore;
	GameObject effectPanel;
	
	MessagePanelController messagePanelController;
	RemainBallsPanelController remainBallsController;
	NameTextsPanelController nameTextsPanelController;
	NumberCounter counterDenom;
	NumberCounter counterNumer;
	NumberCounter counterScore;
	EffectPanelController effectPanelController;

	public void ShowScoreCounter(bool visible) {
		numberCounterScore.SetActive(visible);
	}

	public void SetScoreCounter(int value) {
		counterScore.SetValue(value);
	}

	/// <summary>
	/// The panel reads the ball manager's children, so the balls must already be in place.
	/// </summary>
	public void ManualInitRemainBallImages() {
		remainBallsController.ManualInit();
	}

	public void HideCurrentRemainBallImage() {
		remainBallsController.HideCurrent();
	}

	public void ManualInitMessagePanel() {
		messagePanelController.ManualInit();
	}

	public void ShowMessage(string message) {
		messagePanelController.ShowMessage(message);
	}

	public void ActiveNameTextsPanel(bool active) {
		nameTextsPanel.SetActive(active);
	}

	/// <summary>
	/// Returns the label so the caller can store it on its pin or box.
	/// </summary>
	public GameObject CreateNameText(Transform target) {
		return nameTextsPanelController.CreateNameText(target);
	}

	public void SetNumberCounterNumer(int value) {
		counterNumer.SetValue(value);
	}

	public void SetNumberCounterDenom(int value) {
		counterDenom.SetValue(value);
	}

	/// <summary>
	/// Toggles the numerator, denominator and slash together as one x / y display.
	/// </summary>
	public void ShowNumberCounter(bool visible) {
		counterNumer.gameObject.SetActive(visible);
		counterDenom.gameObject.SetActive(visible);
		numberCounterSlash.SetActive(visible);
	}

	public void EffectNice() {
		effectPanelController.EffectNice();
	}

	public void EffectYah() {
		effectPanelController.EffectYah();
	}

	// gift box get effect.
	public void EffectGet() {
		effectPanelController.EffectGet();
	}

	public void EffectPerfect() {
		effectPanelController.EffectPerfect();
	}

	public void EffectStageClear() {
		effectPanelController.EffectStageClear();
	}

	private void Awake() {
		// Child names must match the hierarchy exactly. If a child is missing, FindChild returns
		// null and the gameObject access throws.
		messagePanel = transform.FindChild("MessagePanel").gameObject;
		giveupButton = transform.FindChild("GiveUpButton").gameObject;
		remainBallPanel = transform.FindChild("Remain Balls Panel").gameObject;
		nameTextsPanel = transform.FindChild("Name Texts Panel").gameObject;
		numberCounterNumer = transform.FindChild("NumberCounter Panel Numer").gameObject;
		numberCounterDenom = transform.FindChild("NumberCounter Panel Denom").gameObject;
		numberCounterSlash = transform.FindChild("Number Slash Image").gameObject;
		numberCounterScore = transform.FindChild("NumberCounter Panel Score").gameObject;
		effectPanel = transform.FindChild("Effect Panel").gameObject;

		messagePanel.SetActive(true);
		giveupButton.SetActive(true);
		remainBallPanel.SetActive(true);
		nameTextsPanel.SetActive(true);
		numberCounterNumer.SetActive(true);
		numberCounterDenom.SetActive(true);
		// The score counter starts hidden until ShowScoreCounter(true). The slash image is not set
		// here and keeps its scene state.
		numberCounterScore.SetActive(false);
		effectPanel.SetActive(true);

		remainBallsController = remainBallPanel.GetComponent<RemainBallsPanelController>();
		messagePanelController = messagePanel.GetComponent<MessagePanelController>();
		nameTextsPanelController = nameTextsPanel.GetComponent<NameTextsPanelController>();
		counterDenom = numberCounterDenom.GetComponent<NumberCounter>();
		counterNumer = numberCounterNumer.GetComponent<NumberCounter>();
		counterScore = numberCounterScore.GetComponent<NumberCounter>();
		effectPanelController = effectPanel.GetComponent<EffectPanelController>();
	}

}
