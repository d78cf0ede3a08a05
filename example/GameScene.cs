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

    static GameObject Img(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Ui(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        Add<Image>(go);
        return go;
    }

    // A NumberCounter panel with n digit images, the last child being the ones.
    static void Counter(string name, Transform parent, int n, float x, float y)
    {
        GameObject go = Ui(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        for (int i = 0; i < n; i++) Img("Digit Image", go.transform, i * 40, 0);
        // The ones digit shows 0 from the scene, as NumberCounter never sets it for 0.
        go.transform.GetChild(n - 1).GetComponent<Image>().sprite = System.Array.Find(Resources.LoadAll<Sprite>("GameSprites"), s => s.name == "pin_num_0");
        Add<NumberCounter>(go);
    }

    static void Scene()
    {
        // Created first: its Awake activates CanvasArea, then loads the stage additively.
        GameObject gc = Go("GameController");
        GameController c = Add<GameController>(gc);
        Add<TouchSpeedMeter>(gc);

        GameObject canvas = Ui("GameCanvas", null);
        canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        GameObject areaGo = Ui("CanvasArea", canvas.transform);
        areaGo.SetActive(false);
        Transform area = areaGo.transform;
        Add<UIManager>(areaGo);
        Add<MessagePanelController>(Ui("MessagePanel", area));
        Button("GiveUpButton", area, c.OnGiveUpButtonClicked).transform.localPosition = new Vector3(220, 500, 0);
        GameObject remain = Ui("Remain Balls Panel", area);
        remain.transform.localPosition = new Vector3(-280, 500, 0);
        for (int i = 0; i < 6; i++) Img("Remain Ball Image", remain.transform, i * 50, 0);
        Add<RemainBallsPanelController>(remain);
        Add<NameTextsPanelController>(Ui("Name Texts Panel", area));
        Counter("NumberCounter Panel Numer", area, 4, -200, 400);
        Counter("NumberCounter Panel Denom", area, 4, 40, 400);
        Counter("NumberCounter Panel Score", area, 7, -120, 400);
        Img("Number Slash Image", area, 0, 400);
        Add<EffectPanelController>(Ui("Effect Panel", area));

        GameObject fx = Go("FigureGotEffect");
        Add<FigureGotEffectController>(fx);
        Go("effect_get_light", fx.transform).SetActive(false);

        DebugCanvas.Build();
    }
}
