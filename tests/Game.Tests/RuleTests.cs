/*
 * Calls the game's own classes directly in the test process, advancing time one frame at a time
 * with Host.Frame and feeding touches with Host.SetTouch. Some tests build only the GameObjects a
 * class looks up, and create singletons only if an earlier test has not. Saves go to a PlayerPrefs
 * file named by a fresh GUID, so saved values do not carry over between test runs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the project's own classes (issue 3) keep, called in this process on the engine stand-in.
public class RuleTests
{
    static RuleTests()
    {
        // Set in the static constructor, so the prefs path is in place before any test of this
        // class touches PlayerPrefs.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "bowling-rules-" + Guid.NewGuid().ToString("N") + ".prefs"));
    }

    [Fact]
    public void SaveReadsOpenedByKeyAndClearedByScore()
    {
        // Deleted first so the opened and cleared counts see only the two stages written below.
        PlayerPrefs.DeleteAll();
        // Stage indices are 0-based and keys 1-based: index 0 writes StageScore1. A stage counts
        // as opened once its key exists and as cleared once its score is above 0. So index 0
        // (score 0) is opened but not cleared, index 1 (120) is cleared, and index 2 has no key,
        // giving 2 opened and 1 opened but not cleared.
        SaveDataManager.OpenStageWithScoreZero(0);
        SaveDataManager.SaveStageHighScore(1, 120);
        Assert.Equal(0, PlayerPrefs.GetInt("StageScore1", -1));
        Assert.Equal(120, PlayerPrefs.GetInt("StageScore2"));
        Assert.True(SaveDataManager.IsOpenedStage(0) && SaveDataManager.IsOpenedStage(1) && !SaveDataManager.IsOpenedStage(2));
        Assert.False(SaveDataManager.IsClearedStage(0));
        Assert.True(SaveDataManager.IsClearedStage(1));
        Assert.Equal(2, SaveDataManager.NumOpenedStages());
        Assert.Equal(1, SaveDataManager.NumOpenedButNotClearedStages());
    }

    [Fact]
    public void StateResetsPhaseAndTimesAndPhaseResetsPhaseTime()
    {
        var s = new GameObject("Statable").AddComponent<StatableMonoBehaviour>();
        s.State = 1; s.Phase = 2; s.StateTime = 3f; s.PhaseTime = 4f;
        // Setting State, even to the value it already holds, zeroes Phase and both times.
        s.State = 1;
        Assert.Equal((1, 0, 0f, 0f), (s.State, s.Phase, s.StateTime, s.PhaseTime));
        s.StateTime = 3f; s.PhaseTime = 4f;
        // NextPhase moves Phase up by one and zeroes only PhaseTime, leaving StateTime at 3.
        s.NextPhase();
        Assert.Equal((1, 1, 3f, 0f), (s.State, s.Phase, s.StateTime, s.PhaseTime));
        s.PhaseTime = 4f;
        // Setting Phase to its current value still zeroes PhaseTime.
        s.Phase = 1;
        Assert.Equal((1, 1, 3f, 0f), (s.State, s.Phase, s.StateTime, s.PhaseTime));
    }

    [Fact]
    public void LoadLevelRefusesDuringTheFadeAndLoadsTheScene()
    {
        // Built only once, because the singleton outlives the test that made it.
        if (SingletonMonoBehaviour<CommonSceneManager>.Instance == null)
        {
            // The parts of CommonScene that CommonSceneCanvasManager and CommonSceneManager look up.
            var canvas = new GameObject("CommonSceneCanvas");
            var area = Child("CanvasArea", canvas);
            Child("FadeScene Image", area, typeof(Image));
            Child("Loading Text", area);
            Child("Text", Child("DebugLog Panel", area), typeof(Text));
            Child("DebugLog Button", area);
            canvas.AddComponent<CommonSceneCanvasManager>();
            new GameObject("CommonSceneManager").AddComponent<CommonSceneManager>();
        }
        Host.RegisterScene("RuleFadeTarget", () => new GameObject("Fade Target"));
        Host.RegisterScene("RuleFadeOther", () => new GameObject("Other Target"));
        Assert.True(SceneFade.IsFadeEnd());
        // The first load is accepted; any load asked for while a fade runs is refused.
        Assert.True(SceneFade.LoadLevel("RuleFadeTarget", 0.2f));
        Assert.False(SceneFade.LoadLevel("RuleFadeOther", 0.2f));
        int frames = 0;
        // Frames run until the target scene's object appears, capped at 100 frames.
        for (; frames < 100 && GameObject.Find("Fade Target") == null; frames++) Host.Frame();
        // The new scene appears once the 0.2 s fade-out has run, within a frame or so of rounding.
        Assert.InRange(frames * Time.deltaTime, 0.2f, 0.3f);
        // At the load the screen is fully covered and the fade back in is still to come, so loads
        // stay refused.
        Assert.Equal(1f, CommonSceneCanvasManager.fadeImage.color.a);
        Assert.False(SceneFade.IsFadeEnd());
        Assert.False(SceneFade.LoadLevel("RuleFadeOther", 0.2f));
        // Another 0.3 s covers the 0.2 s fade-in.
        for (int i = 0; i < 0.3f / Time.deltaTime; i++) Host.Frame();
        Assert.True(SceneFade.IsFadeEnd());
        Assert.Equal(0f, CommonSceneCanvasManager.fadeImage.color.a);
        // The refused loads left no trace.
        Assert.Null(GameObject.Find("Other Target"));
        Assert.NotNull(GameObject.Find("Fade Target"));
    }

    [Fact]
    public void ParamRowKeepsBoundsAndShowsDigitsOrEnumText()
    {
        DebugParamContent row = Row(out Text text, out Button minus, out Button plus);
        // 1500 is clamped to the maximum 999, and plus at the maximum stays there. Minus steps
        // 0.25 down to 998.75, shown with up to 2 decimals, while the whole 999 is shown without
        // any.
        row.ManualInit("Mass:", 1500f, 1f, 999f, 2, 0.25f, null);
        Assert.Equal("Mass: 999", text.text);
        plus.onClick.Invoke();
        Assert.Equal(999f, row.Value);
        minus.onClick.Invoke();
        Assert.Equal("Mass: 998.75", text.text);

        row = Row(out text, out minus, out plus);
        // PhysicMaterialCombine values are used: -2 clamps to 0 (Average), minus at 0 stays 0, and
        // two plus reach 2 (Minimum).
        row.ManualInit("FrictionCombine:", -2f, 0f, 3f, 1, 1f, new DebugParamPageBase.DPCDPhysicMaterial());
        Assert.Equal("FrictionCombine: Average", text.text);
        minus.onClick.Invoke();
        plus.onClick.Invoke();
        plus.onClick.Invoke();
        Assert.Equal(2f, row.Value);
        Assert.Equal("FrictionCombine: Minimum", text.text);
    }

    [Fact]
    public void FlickAverageIsOverRecordDurationOfTheCurrentTouch()
    {
        Application.targetFrameRate = 30; // as AppManager sets it: the window of 1.5 frames cuts a sample
        new GameObject("GameInput").AddComponent<GameInput>();
        TouchSpeedMeter meter = new GameObject("GameController").AddComponent<TouchSpeedMeter>();
        float dt = Time.deltaTime, w = BallController.RecordDuration;
        Vector2 slow = new Vector2(60, 120), fast = new Vector2(600, -300);
        Vector2 p = Touch(new Vector2(100, 100), TouchPhase.Began);
        // Ten slow frames fill the window, so the average equals the slow velocity.
        for (int i = 0; i < 10; i++) p = Touch(p + slow * dt, TouchPhase.Moved);
        Near(slow, meter.AverageVelocity);
        // One fast frame weighs dt of the window, the rest is still the slow move.
        p = Touch(p + fast * dt, TouchPhase.Moved);
        // With w = 1.5 dt this is fast·2/3 + slow/3 = (400, -200) + (20, 40) = (420, -160).
        Near((fast * dt + slow * (w - dt)) / w, meter.AverageVelocity);
        Touch(p, TouchPhase.Ended);
        // A frame with no touch ends the first touch, so the next touch starts with an empty
        // history.
        Host.ClearTouch();
        Host.Frame();
        p = Touch(new Vector2(500, 900), TouchPhase.Began);
        // With only its Began sample, the new touch has no velocity yet.
        Assert.Equal(0f, meter.AverageVelocity.magnitude);
        Touch(p + slow * dt, TouchPhase.Moved);
        // After a single move the average is already the slow velocity, so it spans only the time
        // this touch has been recorded.
        Near(slow, meter.AverageVelocity);
    }

    [Fact]
    public void PinJustBehindItsStartAngleStandsAndOnePastTheThresholdIsDown()
    {
        // The pin looks up a GameController, so one is made if no earlier test left one.
        if (GameObject.Find("GameController") == null) new GameObject("GameController");
        var pin = new GameObject("BowlingPin", typeof(Rigidbody)).AddComponent<BowlingPinController>();
        // One frame lets the pin start up before its rigidbody is used.
        Host.Frame();
        pin.rb.Sleep();
        // A 0.3 degree lean still stands and a 1 degree lean is down, so the threshold lies
        // between them.
        pin.transform.eulerAngles = new Vector3(-0.3f, 0f, 0f);
        Assert.False(pin.IsDown());
        pin.transform.eulerAngles = new Vector3(-1f, 0f, 0f);
        Assert.True(pin.IsDown());
    }

    [Fact]
    public void FerrisWheelTurnsByFrameTimeAndItsPingPongEndsOnItsOwnAxis()
    {
        Application.targetFrameRate = 30;
        var mover = new GameObject("MoverRotation");
        // Kept inactive so the fields below are set before the component's Awake and OnEnable run
        // at SetActive(true).
        mover.SetActive(false);
        Transform models = Child("Models", mover).transform;
        MoverRotation wheel = mover.AddComponent<MoverRotation>();
        wheel.rotationType = MoverRotation.RotationTypes.FerrisWheel;
        wheel.loopType = MoverRotation.LoopTypes.PingPong;
        wheel.rotateToDuration = 1f;
        wheel.rotateToDegree = 90f;
        mover.SetActive(true);
        // 15 frames at 30 a second is half of the 1 s turn, so half of 90 degrees about z.
        for (int i = 0; i < 15; i++) Host.Frame();
        Assert.Equal(45f, models.eulerAngles.z, 0.1f);
        // Just past the end of the turn, the wheel is near 90 degrees about z and has not turned
        // about y.
        for (int i = 0; i < 16; i++) Host.Frame();
        Assert.Equal(0f, models.eulerAngles.y, 0.1f);
        Assert.InRange(models.eulerAngles.z, 86.9f, 90.1f);
    }

    static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        // Components are added by the constructor; parenting with worldPositionStays false keeps
        // the default local transform.
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static DebugParamContent Row(out Text text, out Button minus, out Button plus)
    {
        var row = new GameObject("DebugParamContent");
        text = Child("Text", row, typeof(Text)).GetComponent<Text>();
        minus = Child("Minus Button", row, typeof(Button), typeof(RepeatButton)).GetComponent<Button>();
        plus = Child("Plus Button", row, typeof(Button), typeof(RepeatButton)).GetComponent<Button>();
        // The row component is added last, so its Text and both buttons already exist when it
        // starts.
        return row.AddComponent<DebugParamContent>();
    }

    static Vector2 Touch(Vector2 p, TouchPhase phase)
    {
        // Each call sets one touch and runs one frame, returning the point so moves can chain from
        // it.
        Host.SetTouch(p.x, p.y, phase);
        Host.Frame();
        return p;
    }

    static void Near(Vector2 expected, Vector2 actual)
    {
        // A 0.5 tolerance absorbs float rounding in the averaged velocity.
        Assert.True(Vector2.Distance(expected, actual) < 0.5f, "expected " + expected + ", got " + actual);
    }
}
