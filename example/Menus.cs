// The menu scenes (CommonScene, Title, StageSelect, HowTo, Round1HowTo, Result, Round1Result, Collection) and the boot resources.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Menus
{
    public static void Register()
    {
        Host.RegisterScene("CommonScene", CommonScene);
        Host.RegisterScene("Title", Title);
        Host.RegisterScene("StageSelect", StageSelect);
        Host.RegisterScene("HowTo", HowTo);
        Host.RegisterScene("Round1HowTo", HowTo);
        Host.RegisterScene("Result", Result);
        Host.RegisterScene("Round1Result", Round1Result);
        Host.RegisterScene("Collection", Collection);

        Res("Common/AppManager", () => Add<AppManager>(Go("AppManager")).gameObject);
        Res("Common/GameSound", () => Add<GameSound>(Go("GameSound")).gameObject);
        Res("Advertise/AdvertiseModule", () => Add<AdvertiseModule>(Go("AdvertiseModule")).gameObject);
        Res("Advertise/AdfurikunUtility", () => Add<AdfurikunUtility>(Go("AdfurikunUtility")).gameObject);
        Res("Jalnerel/Round1Controller", () => Add<Round1Controller>(Go("Round1Controller")).gameObject);
        Res("UI/MessageText", () => { GameObject go = Text("MessageText", null, 0, 0).gameObject; Add<MessageText>(go); return go; });
        Res("UI/TargetNameText", () => { GameObject go = Text("TargetNameText", null, 0, 0).gameObject; Add<TargetNameText>(go); return go; });
        Res("EffectImages/EffectNice Image", () => EffectImage("EffectNice Image", EffectImageController.ActionType.Slide));
        Res("EffectImages/EffectYah Image", () => EffectImage("EffectYah Image", EffectImageController.ActionType.SlideBounce));
        Res("EffectImages/EffectGet Image", () => EffectImage("EffectGet Image", EffectImageController.ActionType.Slide));
        Res("EffectImages/EffectPerfect Image", () => { GameObject go = Image("EffectPerfect Image", null); Add<EffectPerfectController>(go); return go; });
        GameObject star = Prefab(() => Image("Star Image", null));
        GameObject stars = Prefab(() => { GameObject go = Ui("EffectStars", null); Set(Add<EffectStarsController>(go), "starImagePrefab", star); return go; });
        Res("EffectImages/EffectStageClear", () =>
        {
            GameObject go = Ui("EffectStageClear", null);
            Set(Add<EffectStageClearController>(go), "starsPrefab", stars);
            Image("Stage Image", go.transform); Image("Clear Image", go.transform); Image("Light Image", go.transform);
            return go;
        });

        Sheet("GameSprites", "pin_num_", 0, 9, 1);
        Sheet("StageSelect/jp/StageSelectSprites", "select_num_", 1, 40, 2, "select_icon_perfect");
        Sheet("Collection/jp/CollectionSprites", "collection_icon_", 1, 40, 2);
        foreach (string s in new[] { "ok", "result", "ball", "bomb", "bumper", "cheer", "clear", "get", "hit_figure", "hit_pin", "hit_redpin", "nice", "perfect", "yah" })
            Host.RegisterResource("se_" + s, new AudioClip("se_" + s));
        foreach (string s in new[] { "main", "intro", "stageselect" })
            Host.RegisterResource("bgm_" + s, new AudioClip("bgm_" + s, 60f));
    }

    static void Sheet(string path, string prefix, int from, int to, int digits, string extra = null)
    {
        var list = new System.Collections.Generic.List<Object>();
        for (int i = from; i <= to; i++) list.Add(new Sprite(prefix + i.ToString().PadLeft(digits, '0')));
        if (extra != null) list.Add(new Sprite(extra));
        Host.RegisterResource(path, list.ToArray());
    }

    static GameObject EffectImage(string name, EffectImageController.ActionType type)
    {
        GameObject go = Image(name, null);
        Add<EffectImageController>(go).type = type;
        return go;
    }

    static void CommonScene()
    {
        Transform area = Canvas("CommonSceneCanvas");
        Add<CommonSceneCanvasManager>(area.parent.gameObject);
        Image("FadeScene Image", area);
        Add<LoadingTextController>(Text("Loading Text", area, 0, 0).gameObject);
        GameObject panel = Ui("DebugLog Panel", area);
        Text("Text", panel.transform, 0, 0);
        CommonSceneManager m = Add<CommonSceneManager>(Go("CommonSceneManager"));
        Button("DebugLog Button", area, m.OnDebugLogPanelButton);
    }

    static void Title()
    {
        Transform area = Canvas("TitleCanvas");
        TitleController tc = Add<TitleController>(Go("TitleController"));
        tc.newBadgeImage = Image("New Badge Image", area);
        At(Button("Start Button", area, tc.OnStartButtonClicked).gameObject, 0, -100);
        At(Button("Ranking Button", area, tc.OnRankingButtonClicked).gameObject, 0, -250);
        At(Button("HowTo Button", area, tc.OnHowToButtonClicked).gameObject, 0, -400);
        At(Button("Selmevan Button", area, tc.OnSelmevanButtonClicked).gameObject, 0, -500);
        GameObject banner = At(Image("R1StartBanner", area), 0, 200);
        Add<PopupUI>(banner);
        Button("R1Start Button", banner.transform, tc.OnRound1StartButtonClicked);
        Text("R1Start Text", banner.transform, 0, 0, "Round1 Challenge");
    }

    static void StageSelect()
    {
        GameObject starLight = Prefab(() => Image("StarLight Image", null));
        GameObject effect = Prefab(() => { GameObject go = Ui("EffectStarLight", null); Add<EffectStarLightController>(go).starLightImagePrefab = starLight; return go; });
        GameObject stageButton = Prefab(() =>
        {
            GameObject go = Button("Stage Button", null, null).gameObject;
            ((RectTransform)go.transform).sizeDelta = new Vector2(96, 128);
            go.GetComponent<Image>().sprite = new Sprite("select_lock");
            GameObject group = Ui("ImageGroup Panel", go.transform);
            Image("StageCleared Image", group.transform).GetComponent<Image>().sprite = new Sprite("select_icon_clear");
            Image("GiftBox Image", group.transform).GetComponent<Image>().sprite = new Sprite("select_icon_giftbox");
            return go;
        });

        Transform area = Canvas("StageSelectCanvas");
        GameObject controller = Go("StageSelectController");
        StageSelectController sc = Add<StageSelectController>(controller);
        GameObject back = At(Image("BackGround Image", area), -Screen.width / 2, -Screen.height / 2);
        GameObject panel = DraggedPanel(back);
        PagePanel pp = Add<PagePanel>(panel);
        pp.prefabStageButton = stageButton;
        pp.stageSelectController = controller;
        pp.effectStarLightPrefab = effect;
        pp.pageBackButton = At(Button("Page Back Button", area, pp.OnPageBackButtonClicked).gameObject, -280, 0);
        pp.pageNextButton = At(Button("Page Next Button", area, pp.OnPageNextButtonButtonClicked).gameObject, 280, 0);
        At(Button("Title Button", area, sc.OnGoToTitleButtonClicked).gameObject, -200, -500);
        At(Button("Collection Button", area, sc.OnCollectionButtonClicked).gameObject, 200, -500);
        GameObject popup = Ui("PopupWindow Panel", area);
        Button("Popup Button", popup.transform, sc.OnPopupWindowClicked);
        GameObject popupImage = Image("PopupWindow Image", popup.transform);
        Text("Popup Text", popupImage.transform, 0, 0, "5 new stages opened");
        sc.backGroundImage = back;
        sc.pagePanel = panel;
        sc.popupWindowPanel = popup;
        sc.popupWindowImage = popupImage;
    }

    // The page panel that the background's ScrollRect drags sideways.
    static GameObject DraggedPanel(GameObject back)
    {
        GameObject panel = Ui("PagePanel", back.transform);
        ScrollRect scroll = Add<ScrollRect>(back);
        scroll.content = (RectTransform)panel.transform;
        scroll.vertical = false;
        return panel;
    }

    static void HowTo()
    {
        Add<HowToController>(Go("HowToController"));
    }

    static void Result()
    {
        Transform area = Canvas("ResultCanvas");
        ResultController rc = Add<ResultController>(Go("ResultController"));
        Button("Touch Panel", area, rc.OnTouchPanelClicked);
        rc.newRecordText = Text("NewRecord Text", area, 150, 250, "NEW!").gameObject;
        rc.scoreValueText = Text("ScoreValue Text", area, 0, 200).gameObject;
        rc.perfectText = Text("Perfect Text", area, 0, 300, "PERFECT!!").gameObject;
        rc.downPinsText = Text("DownPins Text", area, 0, 100).gameObject;
        At(Button("SNS Button", area, rc.OnSNSButtonClicked).gameObject, 0, -400);
    }

    static void Round1Result()
    {
        Transform area = Canvas("Round1ResultCanvas");
        Round1ResultController rc = Add<Round1ResultController>(Go("Round1ResultController"));
        Button("Touch Panel", area, rc.OnTouchPanelClicked);
        rc.newRecordText = Text("NewRecord Text", area, 150, 250, "NEW!").gameObject;
        rc.scoreValueText = Text("ScoreValue Text", area, 0, 200).gameObject;
        At(Button("SNS Button", area, rc.OnSNSButtonClicked).gameObject, 0, -400);
        GameObject ok = Image("R1ReportedScoreWindow", area);
        Add<PopupUI>(ok);
        Text("Message Text", ok.transform, 0, 50, "Score reported");
        At(Button("OK Button", ok.transform, rc.OnOKButtonClicked).gameObject, -100, -100);
        At(Button("GoToApp Button", ok.transform, rc.OnGoToRound1AppButtonClicked).gameObject, 100, -100);
        GameObject error = Image("R1ReportErrorWindow ", area);
        Add<PopupUI>(error);
        Text("Message Text", error.transform, 0, 50, "Score report failed");
        At(Button("Retry Button", error.transform, rc.OnRetryButtonClicked).gameObject, -100, -100);
        At(Button("Giveup Button", error.transform, rc.OnGiveupButtonClicked).gameObject, 100, -100);
    }

    static void Collection()
    {
        GameObject item = Prefab(() =>
        {
            GameObject go = Image("Collected Item", null);
            Text("Text", go.transform, 64, -150);
            return go;
        });
        Transform area = Canvas("CollectionCanvas");
        CollectionController cc = Add<CollectionController>(Go("CollectionController"));
        GameObject back = At(Image("BackGround Image", area), -Screen.width / 2, -Screen.height / 2);
        GameObject panel = DraggedPanel(back);
        CollectionPagePanel cp = Add<CollectionPagePanel>(panel);
        cp.collectedItemPrefab = item;
        cp.collectionController = cc.gameObject;
        cp.pageBackButton = At(Button("Page Back Button", area, cc.OnPageBackButtonClicked).gameObject, -280, 0);
        cp.pageNextButton = At(Button("Page Next Button", area, cc.OnPageNextButtonButtonClicked).gameObject, 280, 0);
        At(Button("Title Button", area, cc.OnGoToTitleButtonClicked).gameObject, -200, -500);
        At(Button("StageSelect Button", area, cc.OnGoToStageSelectButtonClicked).gameObject, 200, -500);
        cc.backGroundImage = back;
        cc.pagePanel = panel;
    }
}
