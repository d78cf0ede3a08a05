using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the CommonScene fade image to opaque, loads the scene and fades back in. The fade runs
/// as a coroutine on the resident CommonSceneManager.
/// </summary>
public static class SceneFade
{
    static bool isFading = false;

    /// <summary>
    /// Returns false and does nothing while a fade is running.
    /// </summary>
    public static bool LoadLevel(string sceneName, float duration)
    {
        if (isFading) return false;
        isFading = true;
        SingletonMonoBehaviour<CommonSceneManager>.Instance.StartCoroutine(Fade(sceneName, duration));
        return true;
    }

    public static bool IsFadeEnd()
    {
        return !isFading;
    }

    static IEnumerator Fade(string sceneName, float duration)
    {
        var canvas = SingletonMonoBehaviour<CommonSceneCanvasManager>.Instance;
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            canvas.SetFadeImageAlpha(t / duration);
            yield return null;
        }
        canvas.SetFadeImageAlpha(1f);
        SceneManager.LoadScene(sceneName);
        // The load happens at the end of this frame; fade in once the new scene is there.
        yield return null;
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            canvas.SetFadeImageAlpha(1f - t / duration);
            yield return null;
        }
        canvas.SetFadeImageAlpha(0f);
        isFading = false;
    }
}
