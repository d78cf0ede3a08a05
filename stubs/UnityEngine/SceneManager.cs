// Stand-in for UnityEngine.SceneManagement: scenes are built by code registered with Host.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Additive = 1 }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName, false);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive);
    }
}
