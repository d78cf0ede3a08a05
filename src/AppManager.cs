/*
 * Bootstraps the persistent app object. Before the first scene loads, Initialize instantiates the
 * Common/AppManager prefab and sets the frame rate. That instance's Awake attaches the shared
 * singleton components, parents the sound object under itself and loads CommonScene additively on
 * top of the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// サウンド再生,各シーン管理を常駐する唯一のスクリプトそれ以外常駐させてはいけない
/// </summary>
public class AppManager : SingletonMonoBehaviour<AppManager>
{
    //Awake関数実行前に実行し,必要リソースの読み込み
    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        Instantiate(Resources.Load("Common/AppManager"));
        // vSync is turned off so that targetFrameRate takes effect.
        QualitySettings.vSyncCount = 0;   //垂直同期を無効に
        Application.targetFrameRate = AppConfig.FrameRate;
    }

    override protected void Awake()
    {
        // When CheckInstance reports false, nothing below runs, so no components are added and no
        // scene is loaded.
        if (CheckInstance() == false) return;

        DontDestroyOnLoad(this.gameObject);

        this.gameObject.AddComponent<AppConfig>();
        this.gameObject.AddComponent<GameInput>();
        this.gameObject.AddComponent<SaveDataManager>();
        this.gameObject.AddComponent<RankingUtility>();
        this.gameObject.AddComponent<AdvertiseController>();
        this.gameObject.AddComponent<Consts>();
        this.gameObject.AddComponent<ActivityIndicator>();
        this.gameObject.AddComponent<NewsReader>();
        
        var obj = (GameObject)Resources.Load("Common/GameSound");
        var gameSound = Instantiate(obj);
        gameSound.transform.SetParent(this.transform, false);

        SceneManager.LoadScene("CommonScene", LoadSceneMode.Additive);
    }

    void OnApplicationQuit()
    {
    }
}
