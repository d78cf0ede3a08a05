/*
 * Persistent manager for the common scene. Awake sets up the debug log panel and caches, in a
 * static field, the CommonSceneCanvasManager on the object named CommonSceneCanvas. AddLog appends
 * lines to the panel text and ClearLog empties it. The toggle handler shows or hides the panel by
 * moving it 2000 units sideways rather than deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// SceneFadeを扱うために常駐する。
/// </summary>
public class CommonSceneManager : SingletonMonoBehaviour<CommonSceneManager>
{
    //唯一キャンバスに設置してあるCommonSceneCanvasManagerへ参照を置いておく。(SceneFade method use)
    static CommonSceneCanvasManager canvas;

    // ここから下はデバック用
    GameObject debugLogPanel;
    Text debugLog;
    bool debugLogVisible;
    float debugLogPanelFirstLocalX;

    override protected void Awake()
    {
        base.Awake();

        DontDestroyOnLoad(this.gameObject);

        SetupDebugLog();



        // canvas代入
        GameObject canvasObj = GameObject.Find("CommonSceneCanvas");
        canvas = canvasObj.GetComponent<CommonSceneCanvasManager>();
    }

    void SetupDebugLog()
    {
        debugLogPanel = GameObject.Find("DebugLog Panel").gameObject;
        debugLogPanelFirstLocalX = debugLogPanel.transform.localPosition.x;
        var text = debugLogPanel.transform.FindChild("Text").gameObject;
        debugLog = text.GetComponent<Text>();
        debugLog.text = string.Empty;

        GameObject debugLogButton = debugLogPanel.transform.parent.FindChild("DebugLog Button").gameObject;

        // debugLogVisible is still false here, so this moves the panel 2000 units aside; after
        // that, both the panel and its button are deactivated.
        ShowDebugLogPanel(debugLogVisible);

        // デバックログパネルを隠しておく
        debugLogPanel.SetActive(false);
        // それを表示するボタンを隠しておく
        debugLogButton.SetActive(false);
    }

    //汎用ログ Text.textに表示していく
    public void AddLog(string str)
    {
        debugLog.text += str + "\n";
    }
    public void ClearLog()
    {
        debugLog.text = string.Empty;
    }

    void ShowDebugLogPanel(bool visible)
    {
        var pos = debugLogPanel.transform.localPosition;
        if (visible)
        {
            pos.x = debugLogPanelFirstLocalX;
        }
        else
        {
            // Adds to the current x, so each hide moves the panel a further 2000 units; showing
            // restores the x saved in SetupDebugLog.
            pos.x += 2000;
        }
        debugLogPanel.transform.localPosition = pos;
    }

    public void OnDebugLogPanelButton()
    {
        debugLogVisible = !debugLogVisible;
        ShowDebugLogPanel(debugLogVisible);
    }
}
