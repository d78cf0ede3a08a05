/*
 * Debug page for one gimmick type chosen in the inspector. It loads that gimmick's prefab and
 * PhysicMaterial by naming convention, applies saved values, and builds the shared Rigidbody and
 * PhysicMaterial rows with the type name as the key prefix. The Bumper type adds one more row, for
 * BumperController's minimum magnitude.
 */
using UnityEngine;

public class DebugParamPageGimmick : DebugParamPageBase
{
    public enum Gimmicks
    {
        Block, BlockStatic, BlockStaticAround, Bumper
    }

    const string KeyBumperMinMagnitude = "BumperMinMagnitude";
    public Gimmicks gimmickType;
    string uniquePrefixKey;

    public override void SetParamsFromContents()
    {
        SaveRBandPM(uniquePrefixKey, ref rb, ref pm);
        if (gimmickType == Gimmicks.Bumper)
        {
            BumperController.BumperMinMagnitude = contentDict[KeyBumperMinMagnitude].Value;
            PlayerPrefs.SetFloat(KeyBumperMinMagnitude, contentDict[KeyBumperMinMagnitude].Value);
        }
    }

    public override void LoadParamsFromSaveData()
    {
        LoadRBandPM(uniquePrefixKey, ref rb, ref pm);
        // Runs for every gimmick type, so any instance of this page applies a saved bumper minimum
        // to the static field.
        float minMag = PlayerPrefs.GetFloat(KeyBumperMinMagnitude, -1f);
        if (minMag >= 0f) BumperController.BumperMinMagnitude = minMag;
    }

    public override string CreateAllLog()
    {
        string log = "---" + gimmickType.ToString() + "---\n";
        log += CreateRBandPMLog();
        if (gimmickType == Gimmicks.Bumper)
        {
            log += CreateOneLog(KeyBumperMinMagnitude);
        }
        return log;
    }

    protected override void Awake()
    {
        base.Awake();
        string prefixStr = string.Empty;
        switch (gimmickType)
        {
            case Gimmicks.Block:
                prefixStr = "Block 吹き飛ぶブロック";
                break;
            case Gimmicks.BlockStatic:
                prefixStr = "BlockStatic 固定立方体";
                break;
            case Gimmicks.BlockStaticAround:
                prefixStr = "BSAround 固定外壁";
                break;
            case Gimmicks.Bumper:
                prefixStr = "Bumper バンパー";
                break;
            default:
                break;
        }
        CreateText(prefixStr);

        // Paths follow the enum name, so Bumper loads "Gimmicks/Bumper" and "physic/Bumper". Block
        // instead uses the green dynamic block prefab.
        string prefabPath = "Gimmicks/" + gimmickType.ToString();
        if(gimmickType == Gimmicks.Block)
        {
            prefabPath = "Gimmicks/BlockDynamic/BlockGreen";
        }
        string pmPath = "physic/" + gimmickType.ToString();

        // Loads inline rather than through LoadPrefabAndPhysicMaterial. uniquePrefixKey is set
        // before LoadParamsFromSaveData, which uses it as the key prefix.
        GameObject prefab = Resources.Load(prefabPath) as GameObject;
        rb = prefab.GetComponent<Rigidbody>();
        pm = Resources.Load(pmPath) as PhysicMaterial;
        uniquePrefixKey = gimmickType.ToString();
        LoadParamsFromSaveData();
        CreateRBandPMContent(uniquePrefixKey);
        if (gimmickType == Gimmicks.Bumper)
        {
            // Only the Bumper page creates the BumperMinMagnitude row, and SetParamsFromContents
            // and CreateAllLog read that row only for Bumper.
            SetupBumper();
        }
    }

    private void SetupBumper()
    {
        CreateText("反発の最低保証");
        CreateContent(KeyBumperMinMagnitude, "BumperMinMag:", BumperController.BumperMinMagnitude, 1f, 99f, 1, 1f);
    }

    private void Update()
    {
    }
}
