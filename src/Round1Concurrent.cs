/*
 * Makes one library call, logs the return code, passes that code to the Round1Controller
 * singleton, then removes this component. The controller adds a new instance of this component for
 * each request.
 */
using SpicyPixel.Threading;
using RMCLibrary;

public class Round1Concurrent : ConcurrentBehaviour {

	public void RMCAppInit(string serverURL, string appID, string appVersionCode, string urlSchemeRMC)
	{
		CommonFuncs.Log("---- RMCAppInit ----");
		CommonFuncs.Log("serverURL = " + serverURL);
		CommonFuncs.Log("appID = " + appID);
		CommonFuncs.Log("appVersionCode = " + appVersionCode);
		CommonFuncs.Log("urlSchemeRMC = " + urlSchemeRMC);
		// The return code is passed through unchanged; EndRMCAppInit decides what it means.
		int retInit = RMCManager.getInstance().rmc_app_init(serverURL, appID, appVersionCode, urlSchemeRMC);
		CommonFuncs.Log("retInit = " + retInit);

		// メインスレッドから処理を呼び出す.
		Round1Controller.Instance.EndRMCAppInit(retInit);

		// 処理を実行したらこのスレッドを消去.
		Destroy(this);
	}

	public void ReportScore(string serverURL, string appID, int score)
	{
		// The score is sent as a string.
		int retReport = RMCManager.getInstance().rmc_app_score(serverURL, appID, score.ToString());
		CommonFuncs.Log("ReportScore retReport = " + retReport);

		// メインスレッドから処理を呼び出す.
		Round1Controller.Instance.EndReportScore(retReport);

		// 処理を実行したらこのスレッドを消去.
		Destroy(this);
	}


}
