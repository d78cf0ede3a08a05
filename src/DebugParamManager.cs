/*
 * Drives the debug parameter panel. On wake it collects one page component for each child of
 * "Pages" and shows the current one. The left and right buttons cycle which page is drawn on top,
 * and the log button writes every page's values to the console. Closing the panel makes each page
 * apply and store its rows, flushes PlayerPrefs, flags the stage for reloading and reloads the
 * "Game" scene. Visibility and the page index are static, so they survive that reload and the
 * panel reopens on the same page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DebugParamManager : StatableMonoBehaviour
{
    public enum DebugPrefabType
    {
        Pin, Ground, Block, BlockStatic, BSAround, Bumper
    }

    /// <summary>
    /// Read once from DebugCanvasController.paramVisible when the class initialises. After that,
    /// only OnDebugParamButtonClicked changes it, and the value persists across scene loads.
    /// </summary>
    private static bool isVisible = DebugCanvasController.paramVisible;
    private Vector3 startPosition;
    private GameObject pagesObj;
    static private int currentPageIndex;
    private List<DebugParamPageBase> pages = new List<DebugParamPageBase>();

    public void LoadAllData()
    {
        foreach (var page in pages)
        {
            page.LoadParamsFromSaveData();
        }
    }

    /// <summary>
    /// Finds the page by its child object name under Pages rather than through the pages list, so
    /// it depends on those exact names.
    /// </summary>
    public DebugParamPageBase GetPage(DebugParamManager.DebugPrefabType type)
    {
        DebugParamPageBase page = null;
        switch (type)
        {
            case DebugParamManager.DebugPrefabType.Pin:
                page = pagesObj.transform.FindChild("DebugParamPagePin").GetComponent<DebugParamPageBase>();
                break;
            case DebugParamManager.DebugPrefabType.Ground:
                page = pagesObj.transform.FindChild("DebugParamPageGround").GetComponent<DebugParamPageBase>();
                break;
            case DebugParamManager.DebugPrefabType.Block:
                page = pagesObj.transform.FindChild("DebugParamPageBlock").GetComponent<DebugParamPageBase>();
                break;
            case DebugParamManager.DebugPrefabType.BlockStatic:
                page = pagesObj.transform.FindChild("DebugParamPageBlockStatic").GetComponent<DebugParamPageBase>();
                break;
            case DebugParamManager.DebugPrefabType.BSAround:
                page = pagesObj.transform.FindChild("DebugParamPageBlockStaticAround").GetComponent<DebugParamPageBase>();
                break;
            case DebugParamManager.DebugPrefabType.Bumper:
                page = pagesObj.transform.FindChild("DebugParamPageBumper").GetComponent<DebugParamPageBase>();
                break;
        }
        return page;
    }

    void Awake()
    {
        startPosition = transform.localPosition;
        if (isVisible) ShowPanel();
        else HidePanel();

        // Pages are indexed in child order. The static index is used directly a few lines below,
        // so it must stay below the child count.
        pagesObj = transform.FindChild("Pages").gameObject;
        foreach (Transform childTr in pagesObj.transform){
            pages.Add(childTr.GetComponent<DebugParamPageBase>());
        }
        pages[currentPageIndex].Show();
    }

    void Update()
    {
    }

    private void ShowPanel()
    {
        transform.localPosition = startPosition;
    }

    private void HidePanel()
    {
        Vector3 pos = startPosition;
        // Moves the panel out to x = 2000 instead of deactivating it. ShowPanel restores the
        // position captured in Awake.
        pos.x = 2000f;
        transform.localPosition = pos;
    }

    private void SaveParams()
    {
        foreach (var page in pages){
            page.SetParamsFromContents();
        }
        PlayerPrefs.Save();
    }

    public void OnDebugParamButtonClicked()
    {
        if (isVisible)
        {
            isVisible = false;
            // Rows are applied and saved before the scene reload so that the reloaded stage sees
            // the new values.
            SaveParams();
            HidePanel();
            GameController.needLoadStage = true;
            SceneFade.LoadLevel("Game", 0.1f);
        }
        else
        {
            isVisible = true;
            ShowPanel();
        }
    }

    public void OnLeftButtonClicked()
    {
        // Wraps around: with six pages, moving left from index 0 gives 5, and moving right from 5
        // gives 0.
        currentPageIndex--;
        if (currentPageIndex < 0){
            currentPageIndex = pages.Count - 1;
        }
        pages[currentPageIndex].Show();
    }
    
    public void OnRightButtonClicked()
    {
        currentPageIndex++;
        if (currentPageIndex >= pages.Count){
            currentPageIndex = 0;
        }
        pages[currentPageIndex].Show();
    }

    public void OnXcodeLogButtonClicked()
    {
        string log = "===== Log Start =====\n";
        log += DateTime.Now + "\n\n";
        foreach (var page in pages){
            log += page.CreateAllLog();
            log += "\n";
        }
        log += "===== Log End =====\n";
        Debug.Log(log);
    }
}
