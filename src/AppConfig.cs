/*
 * Holds app-wide constants: the reference screen and UI size, the frame rate, store and ranking
 * identifiers, limits such as stage count and balls, and save-key names. The key helpers build
 * per-item keys from a prefix and a one-based number. AppName returns the Japanese name only when
 * the system language is Japanese.
 */
using UnityEngine;

public class AppConfig : SingletonMonoBehaviour<AppConfig>
{
    public const float AspectScreenWidth = 640;
    public const float AspectScreenHeight = 1136;

    public const float UIWidth = 640;
    public const float UIHeight = 1136;

    public const int FrameRate = 30;
    /// <summary>
    /// 1 / 30, about 0.0333 seconds per frame; AppManager sets the target frame rate to FrameRate.
    /// </summary>
    public const float FrameTime = 1.0f / (float)FrameRate;

    const string AppNameJP = "１０００本ボウリング";
    const string AppNameEn = "Sousand Bowling";
    public const string TwitterHash = "#１０００本ボウリング";
    
    public const string IOSAppID = "YOUR_IOS_APP_ID";
    public static readonly string IOSBundleURLName = "com.cocolo-bit.Bowling";
    public static readonly string IOSURLScheme = "com.cocolo-bit.Bowling";
    
    public const string AndroidAppID = "com.meldalor.bowling";
    public static readonly string AndroidURLScheme = "com.meldalor.bowling";
    public const string MarketDirectURL = "http://apps.cocolo-bit.com/bowling";

    public const int ReviewAfterPlay = 10;

    public const int NumStage = 40;

    public const int MaxBalls = 5;

    public const string DeviceModelToggle = "DeviceModelToggle";
    public const string HowToSceneShownKey = "HowToScene.Shown";

    public const string HighScoreLeaderBoardID = "YOUR_LEADERBOARD_ID";

    public const string StageScoreKeyPrefix = "StageScore";
    public const string TotalHighScoreKey = "TotalHighScore";
    const string OpenedStageGiftBoxPrefix = "OpendStageGiftBox";
    const string StagePerfectPrefix = "StagePerfect";

    const string GotFigureKeyPrefix = "GotFigureType";


    // チャレンジ
    public const string Round1HowToSceneShownKey = "Round1HowToScene.Shown";
    public const string Round1ChallengeHighScoreKey = "Round1ChallengeHighScore";

    public string AppName()
    {
        if (Application.systemLanguage == SystemLanguage.Japanese)
            return AppNameJP;
        else
            return AppNameEn;
    }

    public static string OpenedStageGiftBoxKey(int stage)
    {
        // A zero-based stage goes in and a one-based suffix comes out: stage 4 gives
        // OpendStageGiftBox5.
        return OpenedStageGiftBoxPrefix + (stage+1).ToString();
    }

    public static string StagePerfectKey(int stage)
    {
        return StagePerfectPrefix + (stage + 1).ToString();
    }

    public static string GotFigureKey(Consts.FigureTypes type)
    {
        // The enum's integer value plus one is appended, so a figure type whose value is 2 gets
        // suffix 3.
        return GotFigureKeyPrefix + ((int)type + 1).ToString();
    }
}
