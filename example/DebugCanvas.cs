// The debug parameter canvas of the Game scene (hidden at start, as DebugParamManager does) and its Debug/* resources.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class DebugCanvas
{
    public static void Register()
    {
        Res("Debug/DebugTextOnly", () => Text("DebugTextOnly", null, 0, 0).gameObject);
        Res("Debug/DebugParamContent", () =>
        {
            GameObject go = Ui("DebugParamContent", null);
            Add<DebugParamContent>(go);
            Text("Text", go.transform, 0, 0);
            // As a scene sets them: a short press steps once, a press held over half a second repeats every frame.
            Add<RepeatButton>(At(Button("Minus Button", go.transform, null).gameObject, 200, 0)).DelayTime = 0.5f;
            Add<RepeatButton>(At(Button("Plus Button", go.transform, null).gameObject, 260, 0)).DelayTime = 0.5f;
            return go;
        });
    }

    public static void Build()
    {
        GameObject canvas = Ui("DebugCanvas", null);
        canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Add<DebugCanvasController>(canvas);
        GameObject panel = Ui("DebugParam Panel", canvas.transform);
        DebugParamManager m = Add<DebugParamManager>(panel);
        Transform pages = At(Ui("Pages", panel.transform), 0, 500).transform;
        Page<DebugParamPageCommon>("DebugParamPageCommon", pages);
        foreach (Consts.BallTypes t in Enum.GetValues(typeof(Consts.BallTypes)))
            Set(Page<DebugParamPageBall>("DebugParamPageBall" + t, pages), "ballType", t);
        Page<DebugParamPagePin>("DebugParamPagePin", pages);
        Page<DebugParamPageGround>("DebugParamPageGround", pages);
        foreach (DebugParamPageGimmick.Gimmicks g in Enum.GetValues(typeof(DebugParamPageGimmick.Gimmicks)))
            Page<DebugParamPageGimmick>("DebugParamPage" + g, pages).gimmickType = g;
        At(Button("Left Button", panel.transform, m.OnLeftButtonClicked).gameObject, -250, -500);
        At(Button("Right Button", panel.transform, m.OnRightButtonClicked).gameObject, 250, -500);
        At(Button("Log Button", panel.transform, m.OnXcodeLogButtonClicked).gameObject, 0, -500);
        At(Button("DebugParam Button", canvas.transform, m.OnDebugParamButtonClicked).gameObject, 280, 520);
    }

    // Each page has a background, so only the front page (the last sibling) is seen.
    static T Page<T>(string name, Transform pages) where T : Component
    {
        GameObject page = Image(name, pages);
        ((RectTransform)page.transform).sizeDelta = new Vector2(640, 1400);
        return Add<T>(page);
    }
}
