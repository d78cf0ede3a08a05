/*
 * Debug page for the swipe and impulse limits in BallController and the CutIntroduction flag in
 * GameController. Unlike the Rigidbody pages, it edits static fields directly. Saved values are
 * loaded into those fields before the rows are built, and saving writes the rows back to both the
 * fields and PlayerPrefs.
 */
using UnityEngine;

public class DebugParamPageCommon : DebugParamPageBase
{
    const string KeyMinSwipe = "MinSwipe";
    const string KeyMaxSwipe = "MaxSwipe";
    const string KeyMinImpulse = "MinImpulse";
    const string KeyMaxImpulse = "MaxImpulse";
    const string KeyCutIntroduction = "CutIntroduction";

    public override void SetParamsFromContents()
    {
        BallController.MinSwipeMagnitude = contentDict[KeyMinSwipe].Value;
        BallController.MaxSwipeMagnitude = contentDict[KeyMaxSwipe].Value;
        BallController.MinImpulse = contentDict[KeyMinImpulse].Value;
        BallController.MaxImpulse = contentDict[KeyMaxImpulse].Value;

        // The flag is held in a 0/1 row, and any positive value sets it to true.
        SetOneParamBool(KeyCutIntroduction, ref GameController.CutIntroduction);

        PlayerPrefs.SetFloat(KeyMinSwipe, contentDict[KeyMinSwipe].Value);
        PlayerPrefs.SetFloat(KeyMaxSwipe, contentDict[KeyMaxSwipe].Value);
        PlayerPrefs.SetFloat(KeyMinImpulse, contentDict[KeyMinImpulse].Value);
        PlayerPrefs.SetFloat(KeyMaxImpulse, contentDict[KeyMaxImpulse].Value);
        PlayerPrefs.SetFloat(KeyCutIntroduction, contentDict[KeyCutIntroduction].Value);
    }
    
    public override void LoadParamsFromSaveData()
    {
        LoadOneParamFloat(KeyMinSwipe, ref BallController.MinSwipeMagnitude);
        LoadOneParamFloat(KeyMaxSwipe, ref BallController.MaxSwipeMagnitude);
        LoadOneParamFloat(KeyMinImpulse, ref BallController.MinImpulse);
        LoadOneParamFloat(KeyMaxImpulse, ref BallController.MaxImpulse);
        LoadOneParamBool(KeyCutIntroduction, ref GameController.CutIntroduction);
    }

    public override string CreateAllLog()
    {
        // Each line reads its value from the row through CreateOneLog, not from the static field.
        string log = "---CommonParams---\n";
        log += CreateOneLog(KeyMinSwipe);
        log += CreateOneLog(KeyMaxSwipe);
        log += CreateOneLog(KeyMinImpulse);
        log += CreateOneLog(KeyMaxImpulse);
        return log;
    }

    protected override void Awake()
    {
        base.Awake();

        // Must come before the rows are built, because each row's start value is read from its
        // static field when the row is created.
        LoadParamsFromSaveData();
        CreateText("CommonParams");
        CreateText("スワイプ");
        CreateContent(KeyMinSwipe, "MinSwipe:", BallController.MinSwipeMagnitude, 100f, 9999f, 1, 10f);
        CreateContent(KeyMaxSwipe, "MaxSwipe:", BallController.MaxSwipeMagnitude, 100f, 9999f, 1, 10f);
        CreateText("インパルス(スワイプと比例)");
        CreateContent(KeyMinImpulse, "MinImpulse:", BallController.MinImpulse, 100f, 9999f, 1, 10f);
        CreateContent(KeyMaxImpulse, "MaxImpulse:", BallController.MaxImpulse, 100f, 9999f, 1, 10f);
        CreateText("冒頭のカメラ演出のキャンセル");
        // The bool row is seeded with 1 for true and 0 for false, limited to 0..1, and shown as
        // false/true through dpcdBool.
        float val = 0f;
        if (GameController.CutIntroduction) val = 1f;
        CreateContent(KeyCutIntroduction, "CutIntroduction:", val, 0f, 1f, 1, 1f, dpcdBool);
    }

    private void Update()
    {
    }
}
