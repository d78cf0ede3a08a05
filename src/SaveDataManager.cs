/*
 * Keeps the game's progress as PlayerPrefs integers: a score per stage, a total high score, a
 * round-1 challenge high score, and flags for perfect stages, opened gift boxes, collected figures
 * and shown how-to scenes. Every method is static, and each write goes through SaveInt, which
 * flushes with PlayerPrefs.Save. A stage's score key doubles as its opened state, so writing any
 * score to a stage also opens it. The counting methods check stages 0 to AppConfig.NumStage - 1.
 */
using UnityEngine;

/// <summary>
/// The save, in PlayerPrefs under AppConfig's keys. A stage is opened when its score key exists
/// and cleared when that score is above 0.
/// </summary>
public class SaveDataManager : SingletonMonoBehaviour<SaveDataManager>
{
    static string StageScoreKey(int stage)
    {
        // Stages are 0-based in code but 1-based in the key, so stage 0 is stored under the prefix
        // followed by "1".
        return AppConfig.StageScoreKeyPrefix + (stage + 1).ToString();
    }

    static void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Saving after every single write puts each value on disk at once, rather than waiting for
        // the app to quit.
        PlayerPrefs.Save();
    }

    static bool LoadFlag(string key)
    {
        // An absent key reads as 0, so a flag that was never written counts as unset, and any
        // positive value counts as set.
        return PlayerPrefs.GetInt(key, 0) > 0;
    }

    public static void OpenStageWithScoreZero(int stage)
    {
        // Creating the key with 0 opens the stage without clearing it, because IsClearedStage
        // needs a score above 0.
        SaveInt(StageScoreKey(stage), 0);
    }

    public static bool IsOpenedStage(int stage)
    {
        // Openness depends on whether the key exists, not on its value.
        return PlayerPrefs.HasKey(StageScoreKey(stage));
    }

    public static bool IsClearedStage(int stage)
    {
        return LoadStageHighScore(stage) > 0;
    }

    public static int NumOpenedStages()
    {
        int num = 0;
        for (int i = 0; i < AppConfig.NumStage; i++)
        {
            if (IsOpenedStage(i)) num++;
        }
        return num;
    }

    public static int NumOpenedButNotClearedStages()
    {
        int num = 0;
        for (int i = 0; i < AppConfig.NumStage; i++)
        {
            if (IsOpenedStage(i) && !IsClearedStage(i)) num++;
        }
        return num;
    }

    public static int LoadStageHighScore(int stage)
    {
        return PlayerPrefs.GetInt(StageScoreKey(stage), 0);
    }

    /// <summary>
    /// Overwrites without comparing, so the caller decides whether the score beats the stored best.
    /// </summary>
    public static void SaveStageHighScore(int stage, int score)
    {
        SaveInt(StageScoreKey(stage), score);
    }

    public static int LoadTotalHighScore()
    {
        return PlayerPrefs.GetInt(AppConfig.TotalHighScoreKey, 0);
    }

    public static void SaveTotalHighScore(int score)
    {
        SaveInt(AppConfig.TotalHighScoreKey, score);
    }

    public static bool IsStagePerfect(int stage)
    {
        return LoadFlag(AppConfig.StagePerfectKey(stage));
    }

    public static void SaveStagePerfect(int stage)
    {
        SaveInt(AppConfig.StagePerfectKey(stage), 1);
    }

    public static bool IsStageGiftBoxOpened(int stage)
    {
        return LoadFlag(AppConfig.OpenedStageGiftBoxKey(stage));
    }

    public static void SaveStageGiftBoxOpened(int stage)
    {
        SaveInt(AppConfig.OpenedStageGiftBoxKey(stage), 1);
    }

    public static bool IsGotFigure(Consts.FigureTypes type)
    {
        return LoadFlag(AppConfig.GotFigureKey(type));
    }

    public static void SaveGotFigure(Consts.FigureTypes type)
    {
        SaveInt(AppConfig.GotFigureKey(type), 1);
    }

    public static bool IsHowToSceneShown()
    {
        return LoadFlag(AppConfig.HowToSceneShownKey);
    }

    public static void SetHowToSceneShown()
    {
        SaveInt(AppConfig.HowToSceneShownKey, 1);
    }

    public static bool IsRound1HowToSceneShown()
    {
        return LoadFlag(AppConfig.Round1HowToSceneShownKey);
    }

    public static void SetRound1HowToSceneShown()
    {
        SaveInt(AppConfig.Round1HowToSceneShownKey, 1);
    }

    public static int LoadRound1ChallengeHighScore()
    {
        return PlayerPrefs.GetInt(AppConfig.Round1ChallengeHighScoreKey, 0);
    }

    public static void SaveRound1ChallengeHighScore(int score)
    {
        SaveInt(AppConfig.Round1ChallengeHighScoreKey, score);
    }
}
