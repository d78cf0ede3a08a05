/*
 * Owns the persistent common canvas. Awake finds the fade image and loading text under CanvasArea,
 * exposes the image through the static fadeImage, makes it fully transparent and hides the loading
 * text. Alpha requests are clamped to 0–1 before they are written to the image color.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonSceneCanvasManager : SingletonMonoBehaviour<CommonSceneCanvasManager>
{
    public static Image fadeImage = null;

    GameObject area;

    LoadingTextController loadingText;

    protected override void Awake()
    {
        base.Awake();

        DontDestroyOnLoad(this.gameObject);

        // フェードイメージ関連
        area = transform.FindChild("CanvasArea").gameObject;

        var imageObj = area.transform.FindChild("FadeScene Image").gameObject;
        imageObj.SetActive(true);
        fadeImage = imageObj.GetComponent<Image>();

        // 最初は透明にしておく
        SetFadeImageAlpha(0.0f);

        // Loading関連
        var loadingTextObj = area.transform.FindChild("Loading Text").gameObject;
        loadingTextObj.SetActive(false);
        loadingText = loadingTextObj.GetComponent<LoadingTextController>();
    }

    public void SetFadeImageAlpha(float alpha)
    {
        // 範囲外なら修正
        if (alpha < 0.0f)
        {
            alpha = 0.0f;
        }
        else if (alpha > 1.0f)
        {
            alpha = 1.0f;
        }

        // Color is a struct, so it is copied, changed and then assigned back to the image.
        Color col = fadeImage.color;
        col.a = alpha;
        fadeImage.color = col;
    }

    // Loading関連
    // 引数はLoadingText.Text.text
    public void ShowLoadingText(string str)
    {
        loadingText.gameObject.SetActive(true);
        loadingText.Show(str);
    }

    public void HideLoadingText()
    {
        loadingText.gameObject.SetActive(false);
    }
}
