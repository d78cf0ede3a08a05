/*
 * Debug page for the pins. Rows come from the regular pin's Rigidbody and the pin PhysicMaterial,
 * and the same keys are also applied to the red pin's Rigidbody on load and save.
 */
using UnityEngine;

public class DebugParamPagePin : DebugParamPageBase
{
    const string uniquePrefixKey = "Pin";
    Rigidbody redRB;
    /// <summary>
    /// Never assigned, so it stays null and the second Load/Save call affects only redRB.
    /// </summary>
    PhysicMaterial redPMNull;

    public override void SetParamsFromContents()
    {
        SaveRBandPM(uniquePrefixKey, ref rb, ref pm);
        SaveRBandPM(uniquePrefixKey, ref redRB, ref redPMNull);
    }
    
    public override void LoadParamsFromSaveData()
    {
        LoadRBandPM(uniquePrefixKey, ref rb, ref pm);
        LoadRBandPM(uniquePrefixKey, ref redRB, ref redPMNull);
    }

    public override string CreateAllLog()
    {
        string log = "---Pin---\n";
        log += CreateRBandPMLog();
        return log;
    }

    protected override void Awake()
    {
        base.Awake();
        GameObject prefabRed = Resources.Load("Pins/bowling_pin_red") as GameObject;
        // Set before LoadAndCreateRBandPM, because that call runs LoadParamsFromSaveData, which
        // also loads into the red pin.
        redRB = prefabRed.GetComponent<Rigidbody>();
        CreateText("Pin ピン");
        LoadAndCreateRBandPM(uniquePrefixKey, "Pins/bowling_pin", "physic/BowlingPin");
    }

    private void Update()
    {
    }
}
