/*
 * Shows an integer with one child Image per digit, using sprites named pin_num_0 to pin_num_9
 * loaded from Resources "GameSprites". Awake loads the sprites, collects the child Images and
 * shows 0. SetValue redraws only when the value differs from currentValue. Leading zeros turn
 * transparent unless showZero is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class NumberCounter : StatableMonoBehaviour {

	class States{
		public const int Idle = 0;
		public const int Moving = 1;
	}

	private const string spriteNamePrefix = "pin_num_";

	[System.NonSerialized]
	public bool showZero = false;

	private Sprite[] sprites;

	private int currentValue;

	private int maxValue;

	private System.Collections.Generic.List<Image> digits = new System.Collections.Generic.List<Image>();

	private Color enableColor = new Color(1f, 1f, 1f, 1f);

	private Color disableColor = new Color(1f, 1f, 1f, 0f);

	// Use this for initialization
	void Awake () {
		InitSprites();

		InitDigits();

		UpdateDigits(0);
	}

	void InitSprites() {
		sprites = Resources.LoadAll<Sprite>("GameSprites");
	}

	/// <summary>
	/// The stack reverses child order, so digits[0] is the last child and holds the ones digit.
	/// Three children give maxValue 1000.
	/// </summary>
	void InitDigits() {
		Stack<Image> foundImages = new Stack<Image>();
		foreach (Transform child in transform)
		{
			foundImages.Push(child.GetComponent<Image>());
		}
		foreach(Image found in foundImages) {
			digits.Add(found);
		}

		maxValue = (int)Mathf.Pow(10, digits.Count);
	}

	public void SetValue(int value) {
		if(value==currentValue) {
			return;
		}
		UpdateDigits(value);
	}

	void UpdateDigits(int value) {
		currentValue = value % maxValue;

		int base10 = value;
		// Example with three digits and value 45: digits[0] shows 5, digits[1] shows 4, and
		// digits[2] is hidden or shows 0. A value of 0 still shows one 0.
		for(int i=0; i<digits.Count; i++) {
			if(base10<=0) {
				HideOrShowZero(i);
			} else {
				int digitValue = base10%10;
				SetDigit(i, digitValue);
				base10 /= 10;
			}
		}
	}

	void SetDigit(int digitIndex, int digitValue) {
		string digitName = spriteNamePrefix + digitValue;
		Image digit = digits[digitIndex];
		digit.color = enableColor;
		digit.sprite = CommonFuncs.LoadSpriteFromArray(sprites, digitName);
		digit.SetNativeSize();
	}

	void HideOrShowZero(int digitIndex) {
		// Index 0 is never hidden; it shows 0.
		if(digitIndex==0) {
			//0を表示させたい
			SetDigit(digitIndex, 0);
			return;
		}
		Image digit = digits[digitIndex];
		if(showZero) {
			SetDigit(digitIndex, 0);
		}
		else {
			digit.color = disableColor;
		}
	}

}
