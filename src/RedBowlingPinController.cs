/*
 * A red pin. Like a normal pin, it reports its fall to the stage manager. It also plays an extra
 * sound, hides its floating name label, and spawns a red effect when the stage manager allows it.
 * The label is created on request through the UI manager and destroyed along with the pin.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedBowlingPinController : BowlingPinControllerBase
{
    [System.NonSerialized]
    public GameObject nameText;
    private GameObject effectPrefab;
    private Vector3 effectRotation;
    private TargetNameText targetNameText;

	public void CreateRedPinTargetNameText()
	{
        var go = gameController.uiManager.CreateNameText(this.transform);
        nameText = go;
        targetNameText = go.GetComponent<TargetNameText>();
        targetNameText.GetComponent<Text>().text = Consts.RedPin() + "\n↓";
	}

	protected override void Start()
	{
		base.Start();

        effectPrefab = Resources.Load("Effects/GetEffectRed") as GameObject;
		effectRotation = new Vector3(-90, 0, 0);
	}

	protected override void OnDestroy()
	{
        if (targetNameText != null)
		{
			Destroy(targetNameText.gameObject);
		}

		base.OnDestroy();
	}

    protected override void AfterDown()
    {
        GameSound.SeHitPin();
        GameSound.SeHitRedPin();
        gameController.stageManager.RedPinDown(this);
        // nameText must already exist from CreateRedPinTargetNameText before the pin falls.
        nameText.SetActive(false);
        if (gameController.stageManager.IsEnableRedPinEffect())
        {
            Instantiate(effectPrefab, this.transform.position, Quaternion.Euler(effectRotation));
        }
    }
}
