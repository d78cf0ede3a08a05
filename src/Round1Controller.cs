/*
 * Persistent singleton around RMCManager. It initializes the manager in Awake, then registers with
 * the URL scheme read from the Android activity and starts app init at launch, on resume and on
 * later title visits. Each request runs through a new Round1Concurrent component, whose return
 * code comes back to EndRMCAppInit or EndReportScore. Those methods turn the code into calls to
 * the title or result callbacks that scenes register.
 */
using SpicyPixel.Threading;
using RMCLibrary;
using RMCLibrary.RMCSettings;
using UnityEngine;
using UnityEngine.UI;

public class Round1Controller : SingletonMonoBehaviour<Round1Controller> {

	public delegate void TitleSceneCallback();
	public delegate void ResultSceneCallback(bool bShowSuccessWindow);

	const string RMCAppVersionCode	= "1";
	const string RMCAppID 			= "YOUR_RMC_APP_ID";
	const string RMCServerURL 		= "http://rmc.example/proto";

	readonly string URLSchemeRMC 	= AppConfig.AndroidURLScheme + "://jalnerel_rmc";

	/// <summary>
	/// Static, so repeated calls across scene loads create only one persistent instance.
	/// </summary>
	static bool isCreated = false;
	Round1Concurrent concurrent;

	public static void TryCreateRound1Controller()
	{
		if(isCreated == false) {
			GameObject go = Instantiate(Resources.Load("Jalnerel/Round1Controller")) as GameObject;
			// The flag is set only when instantiation succeeds, so a failed load is retried on the
			// next call.
			if(go != null) {
				DontDestroyOnLoad(go);
				isCreated = true;
			}
		}
	}

	/// <summary>
	/// Adds a fresh component per request; each one removes itself after reporting back.
	/// </summary>
	private Round1Concurrent CreateConcurrent()
	{
		return gameObject.AddComponent<Round1Concurrent>();
	}

	// タイトルシーンのコールバック関数.
	private TitleSceneCallback titleSceneCallback;
	public void SetTitleSceneCallback(TitleSceneCallback callback)
	{ titleSceneCallback = callback; }

	// リザルトシーンのコールバック関数.
	private ResultSceneCallback resultSceneCallback;
	public void SetResultSceneCallback(ResultSceneCallback callback)
	{ resultSceneCallback = callback; }

	protected override void Awake()
	{
		base.Awake();

		// 初期化.
		RMCManager.getInstance().init();

		// ログを初期化.
		CommonFuncs.Log("");
	}

	// ネイティブからURLスキームを取得.
	private string getURLScheme()
	{
		// The Java class handle is disposed as soon as the static call returns.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.meldalor.unity.UnityActivity")) {
			return jc.CallStatic<string>("getURLScheme");
		}
	}

	// アプリ起動時.
	private void Start()
	{
		// 起動時の処理はこちら.
		TryRMCAppRegistAndAskServer(getURLScheme());
	}

	private void OnApplicationPause(bool isPause) {
		if (isPause) {
			// isPause == true : このアプリがバックグラウンドへ移行した時.
			// isPause == false: このアプリがフォアグラウンドになった時.
		} else {
			// バックグラウンドにいるアプリが、フォアグラウンドになった時.
			TryRMCAppRegistAndAskServer(getURLScheme());
		}
	}

	// RMCサーバーへ、アプリの情報を送信し、アプリの初期化を行う.
	public void RegistFromUnityController(string message)
	{
		CommonFuncs.Log("RegistFromUnityController");
		TryRMCAppRegistAndAskServer(message);
	}

	// RMCサーバーへ、アプリの情報を送信し、アプリの初期化を行う.
	bool isFirstTime = true;
	public void TryReInitFromTitleScene() {
		// The first call from the title scene is ignored. Every later call clears the log and
		// reruns registration and init.
		if (isFirstTime) {
			isFirstTime = false;
			return;
		}

		CommonFuncs.LogClear();
		TryRMCAppRegistAndAskServer(getURLScheme());
	}

	private void TryRMCAppRegistAndAskServer(string urlScheme)
	{
		// Registration needs a non-empty scheme, but the init below runs either way. A negative
		// registration code is only logged.
		if (urlScheme != null && urlScheme != string.Empty) {
			CommonFuncs.Log("---- Regist ----");
			CommonFuncs.Log("urlScheme = " + urlScheme);

			int retRegist = RMCManager.getInstance().rmc_app_regist(urlScheme);
			CommonFuncs.Log("retRegist = " + retRegist);
			if (retRegist < 0 ) {
				CommonFuncs.Log("Error rmc_app_regist");
		   	}
		}

		Round1Concurrent concurrent = CreateConcurrent();
		concurrent.RMCAppInit(RMCServerURL, RMCAppID, RMCAppVersionCode, URLSchemeRMC);
	}

	public void EndRMCAppInit(int retInit)
	{
		CommonFuncs.Log("EndRMCAppInit begin");

		// Only OK starts the title through its callback. The other listed codes do nothing, and
		// unknown codes are logged.
		switch (retInit) {
			case RMCConstants.RMC_Code.OK:
				// タイトルを開始する.
				if (titleSceneCallback != null) { titleSceneCallback(); }
				break;
			case RMCConstants.RMC_Code.ProcessNone:
				// 処理を呼ばない.
				break;
			case RMCConstants.RMC_Code.NeedRegistAction:
				// Registが必要な時.
				break;
			case RMCConstants.RMC_Code.UpperVersion:
				break;

			default:
				if (retInit < 0) {
					CommonFuncs.Log("RMCAppInit error");
				}
				else {
					CommonFuncs.Log("RMCAppInit default error");
				}
				break;
		}
	}

	public void ReportScore(int score)
	{
		// The loading text stays up until EndReportScore hides it.
		SingletonMonoBehaviour<CommonSceneCanvasManager>.Instance.ShowLoadingText("Now Reporting");

		Round1Concurrent concurrent = CreateConcurrent();
		concurrent.ReportScore(RMCServerURL, RMCAppID, score);
	}

	public void EndReportScore(int retReport)
	{
		CommonFuncs.Log("EndReportScore begin");

		SingletonMonoBehaviour<CommonSceneCanvasManager>.Instance.HideLoadingText();

		bool bShowSuccessWindow = false;

		// OK is the only code that requests the success window; the other listed codes report
		// false.
		switch (retReport) {
			case RMCConstants.RMC_Code.OK:
				// ReportScoreメッセージを表示させる.
				bShowSuccessWindow = true;
				break;

			case RMCConstants.RMC_Code.NeedLogin:
				break;

			case RMCConstants.RMC_Code.ProcessNone:
				break;
			case RMCConstants.RMC_Code.NeedRegistAction:
			case RMCConstants.RMC_Code.UpperVersion:
				break;

			default:
				if (retReport < 0) {
					CommonFuncs.Log("ReportScore error");
					// Negative unlisted codes return before the callback, so the result scene is
					// not notified. Positive unlisted codes still report false.
					return;
				}
				CommonFuncs.Log("ReportScore default error");
				break;
		}

		// リザルトシーンへ成功したことを報告する.
		if (resultSceneCallback != null) { resultSceneCallback(bShowSuccessWindow); }

	}

}
