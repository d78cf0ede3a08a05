// The Game scene: GameController, the in-game canvas (UIManager and its nine children), the figure-got effect, the debug canvas.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class GameScene
{
    public static void Register()
    {
        Host.RegisterScene("Game", Scene);
    }

    // A NumberCounter panel with n digit images, the last child being the ones.
    static void Counter(string name, Transform parent, int n, float x, float y)
    {
        GameObject go = At(Ui(name, parent), x, y);
        for (int i = 0; i < n; i++) Image("Digit Image", go.transform, i * 40, 0);
        Add<NumberCounter>(go);
    }

    static void Scene()
    {
        // Created first: its Awake activates CanvasArea, then loads the stage additively.
        GameObject gc = Go("GameController");
        GameController c = Add<GameController>(gc);
        Add<TouchSpeedMeter>(gc);

        Transform area = Canvas("GameCanvas");
        GameObject areaGo = area.gameObject;
        areaGo.SetActive(false);
        Add<UIManager>(areaGo);
        Add<MessagePanelController>(Ui("MessagePanel", area));
        At(Button("GiveUpButton", area, c.OnGiveUpButtonClicked).gameObject, 220, 500);
        GameObject remain = At(Ui("Remain Balls Panel", area), -280, 500);
        for (int i = 0; i < 6; i++) Image("Remain Ball Image", remain.transform, i * 50, 0);
        Add<RemainBallsPanelController>(remain);
        Add<NameTextsPanelController>(Ui("Name Texts Panel", area));
        Counter("NumberCounter Panel Numer", area, 4, -200, 400);
        Counter("NumberCounter Panel Denom", area, 4, 40, 400);
        Counter("NumberCounter Panel Score", area, 7, -120, 400);
        Image("Number Slash Image", area, 0, 400);
        Add<EffectPanelController>(Ui("Effect Panel", area));

        GameObject fx = Go("FigureGotEffect");
        Add<FigureGotEffectController>(fx);
        Go("effect_get_light", fx.transform).SetActive(false);

        DebugCanvas.Build();
    }
}
