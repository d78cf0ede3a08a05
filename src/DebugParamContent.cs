using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a debug page: "Text" shows the title and the value, "Minus Button" and "Plus Button"
/// (Button + RepeatButton) step it by unit, repeating while held. The value stays within [min, max].
/// </summary>
public class DebugParamContent : MonoBehaviour
{
    /// <summary>
    /// Shows the value as a name instead of a number.
    /// </summary>
    public abstract class Delegate
    {
        public virtual string GetEnumText(float val)
        {
            return val.ToString();
        }
    }

    string title;
    float value;
    float min;
    float max;
    int digit;
    float unit;
    Delegate dg;
    Text text;
    RepeatButton minusButton;
    RepeatButton plusButton;

    public float Value
    {
        get { return value; }
    }

    public void ManualInit(string title, float startValue, float min, float max, int digit, float unit, Delegate dg)
    {
        this.title = title;
        this.min = min;
        this.max = max;
        this.digit = digit;
        this.unit = unit;
        this.dg = dg;
        text = transform.FindChild("Text").GetComponent<Text>();
        minusButton = SetupButton("Minus Button", -1f);
        plusButton = SetupButton("Plus Button", 1f);
        SetValue(startValue);
    }

    RepeatButton SetupButton(string childName, float sign)
    {
        Transform button = transform.FindChild(childName);
        button.GetComponent<Button>().onClick.AddListener(() => SetValue(value + unit * sign));
        return button.GetComponent<RepeatButton>();
    }

    void Update()
    {
        if (minusButton.IsOn) SetValue(value - unit);
        if (plusButton.IsOn) SetValue(value + unit);
    }

    void SetValue(float val)
    {
        value = Mathf.Clamp(val, min, max);
        string valueText = (dg == null) ? CommonFuncs.FloatToString(value, digit) : dg.GetEnumText(value);
        text.text = title + " " + valueText;
    }
}
