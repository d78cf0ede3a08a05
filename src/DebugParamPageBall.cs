/*
 * Debug page for one ball type chosen in the inspector. It shows a heading for that type and the
 * Rigidbody and PhysicMaterial rows of the ball's prefab. Keys are prefixed with the ball's prefab
 * name, so each ball type saves under its own PlayerPrefs keys.
 */
using UnityEngine;

public class DebugParamPageBall : DebugParamPageBase
{
    [SerializeField]
    private Consts.BallTypes ballType;
    private string uniquePrefixKey;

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
        string log = "---" + Consts.BallPrefabNames[ballType] + "---\n";
        log += CreateRBandPMLog();
        return log;
    }

    protected override void Awake()
    {
        base.Awake();
        // A ball type with no case here leaves the heading empty but still builds the rows.
        string prefixStr = string.Empty;
        switch (ballType)
        {
            case Consts.BallTypes.Middle:
                prefixStr = "BallMiddle 通常";
                break;
            case Consts.BallTypes.Large:
                prefixStr = "BallLarge 巨大";
                break;
            case Consts.BallTypes.Heavy:
                prefixStr = "BallHeavy 重い";
                break;
            case Consts.BallTypes.Polyhedron:
                prefixStr = "BallPolyhedron 多角形";
                break;
            case Consts.BallTypes.Explosive:
                prefixStr = "BallExplosive 爆発";
                break;
            default:
                break;
        }
        CreateText(prefixStr);
        // Must be set before LoadAndCreateRBandPM. That call runs LoadParamsFromSaveData, which
        // uses this value as the key prefix.
        uniquePrefixKey = Consts.BallPrefabNames[ballType];
        LoadAndCreateRBandPM(uniquePrefixKey, Consts.BallPrefabPath(ballType), Consts.BallPhysicMaterialPath(ballType));
    }

    private void Update()
    {
    }
}
