using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


// ランキングをGooglePlay上で実装すうためのクラス
public class RankingUtility : SingletonMonoBehaviour<RankingUtility>
{
	/// <summary>
	/// UnityからgooglePlayサーバーにログインを試行する
	/// </summary>
	public static void Login () {
		
		// Activate makes the Play Games plugin the Social platform, so it must run before
		// Authenticate.
		PlayGamesPlatform.Activate ();
		
		Social.localUser.Authenticate (ProcessAuthentication);
	}
	
	/// <summary>
	/// ＵＩ表示で登録リーダーボードに送信したデータを見ることができる。
	/// </summary>
	public static void ShowLeaderboardUI()
	{
		//表示が反映されないことがあるので注意。反映されるのに時間がかかるだけかも。
		//アカウントに誤りがあってもログインできるが、テストアカウントの欄に登録してないと自分のアカウントのランキングに反映されない模様。
		Social.ShowLeaderboardUI ();
	}
	
	/// <summary>
	/// 第一引数で指定したLeaderBoardに、第二引数で指定したスコアを送信する
	/// </summary>
	/// <param name="leaderboardID"> Leaderboard ID. </param>
	/// <param name="score">point </param>
	public static void ReportScore (string leaderboardID, long score){
		
		Debug.Log ("スコア " + score + " を次の Leaderboard に送信します。" + leaderboardID);

		// The callback only logs, and callers get no result back.
		Social.ReportScore (score, leaderboardID, (bool success) => {

			if (success) {
				Debug.Log ("スコア送信成功");
			} else {
				Debug.Log ("！！スコア送信失敗！！");
			}
		});
	}
	
	/// <summary>
	/// Logout this instance.
	/// </summary>
	public static void Logout()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut ();
	}
	
	//アプリのクローズさせたときにログアウト仕切れないときがあったので
	void OnApplicationQuit()
	{
		Logout ();
	}

	/// <summary>
	/// 内部的に利用する。ログインを試行して、成功すればスコアを送信する。
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	private static void ProcessAuthentication(bool success) {
		if (success) {
			// Every successful login uploads the saved high score.
			ReportScore ();
			Debug.Log("Authenticated, checking archivements");
		} else {
			Debug.Log("Failed to authenticate");
		}
	}

	/// <summary>
	/// 保存データ領域から、ハイスコアを読み込んで、googleランキングサーバーに送信する。
	/// ハイスコアが登録されていない場合は送信しない。
	/// </summary>
	private static void ReportScore() {
		int highScore = SaveDataManager.LoadTotalHighScore();
		// A score of zero or below counts as no saved score, so nothing is sent.
		if(highScore>0) {
			ReportScore(AppConfig.HighScoreLeaderBoardID, highScore);
		}
	}
	
}
