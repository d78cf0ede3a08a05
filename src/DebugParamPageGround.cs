/*
 * Debug page for the ground's PhysicMaterial under the key prefix "Ground". The empty prefab path
 * leaves rb null, so the page shows "なし" for Rigidbody and saves and loads only the material
 * values.
 */
using UnityEngine;

public class DebugParamPageGround : DebugParamPageBase
{
    const string uniquePrefixKey = "Ground";

    public override void SetParamsFromContents()
    {
        SaveRBandPM(uniquePrefixKey, ref rb, ref pm);
    }

    public override void LoadParamsFromSaveData()
    {
        LoadRBandPM(uniquePrefixKey, ref rb, ref pm);
    }

    public override string CreateAllLog()
    {
        string log = "---GroundCommon---\n";
        log += CreateRBandPMLog();
        return log;
    }

    protected override void Awake()
    {
        base.Awake();
        CreateText("GroundCommon 地面");
        LoadAndCreateRBandPM(uniquePrefixKey, string.Empty, "physic/GroundCommon");
    }

    private void Update()
    {
    }
}
