/*
 * Runs the Round1 tournament and its neighbouring screens through a fresh GameProcess per test,
 * then checks saved prefs and the order of log lines. Round1 goes from the Title banner into five
 * logged throws, and Stage1 clears stage 1 from a new save. A second Run on the same GameProcess
 * starts over from the Title with the prefs of the first, which is how the login and share tests
 * build on a saved score.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameProcess;

// Jobs 9-12 of ../shared/JOBS.md: the Round1 tournament, ranking, share and ads, each a fresh process.
public class Round1Tests
{
    /// <summary>
    /// Every throw starts at the same point and differs only in where it ends; the trailing show
    /// logs the pins after each one.
    /// </summary>
    static string Throw(int x) => Flick("drag 320 333 " + x + " 633 0.1") + "show;";

    // From the Title banner through Round1HowTo (first tap) and the intro (second tap) to five throws; the first
    // three bring the whole 18-pin rack down (1170 at most), so the stage reloads for the last two.
    static readonly string Round1 = "wait 2;click R1Start Button;wait 2;tap 320 500;wait 2;tap 320 500;wait 6;show;"
        + Throw(320) + Throw(280) + Throw(360) + Throw(320) + Throw(320);

    /// <summary>
    /// The three flicks that clear stage 1, then a show once the Result is up.
    /// </summary>
    static readonly string Clear1 = Flick("drag 320 333 320 633 0.1") + Flick("drag 320 380 155 680 0.1") + Flick("drag 320 333 494 633 0.1") + "wait 3;show;";

    /// <summary>
    /// A new save, so two taps are needed: one passes HowTo and one skips the intro.
    /// </summary>
    static readonly string Stage1 = ToStageSelect + "click Stage Button(Clone)#1;wait 2;tap 320 500;wait 2;tap 320 500;wait 6;" + Clear1;

    [Fact]
    public void Round1FiveThrowsReportTheScoreAndSaveTheHighScore()
    {
        var game = new GameProcess();
        string o = game.Run(Round1 + "click GoToApp Button;click OK Button;click Touch Panel;wait 2;show");
        string best = game.Pref("Round1ChallengeHighScore");
        // Above 1170 is reachable only if the pins of the last two throws add on to the first
        // rack's score across the reload instead of restarting it.
        Assert.True(int.Parse(best) > 1170, "the score kept over the reload: " + best);
        Assert.Equal("1", game.Pref("Round1HowToScene.Shown"));
        // The stage scene appears twice because of the reload, and the report answers 0 before the
        // Result screen; GoToApp, OK and the Touch Panel then lead back to the Title with its ads.
        GameProcess.Ordered(o, "scenes: Game, Round1Stage1", "NumberCounter Panel Score: 0", "se_perfect", "scenes: Game, Round1Stage1",
            "[RMC] app_score YOUR_RMC_APP_ID " + best + " -> 0", "scenes: Round1Result", "NEW!", "ScoreValue Text (320, 768): " + best,
            "Score reported", "OpenURL: lansadexbrowser://", "showRectangle(True)", "showIntersAd", "scenes: Title");
    }

    [Fact]
    public void RefusedReportOpensTheErrorWindowAndRetryReportsAgain()
    {
        // Run with refuse set makes the score report come back with -3, as checked below.
        string o = new GameProcess().Run(Round1 + "wait 12;show;click Retry Button;wait 14;show;click Giveup Button;click Touch Panel;wait 2;show", refuse: "1");
        GameProcess.Ordered(o, "scenes: Round1Result", "> wait 12", "Score report failed", "> click Retry Button", "[RMC] app_score YOUR_RMC_APP_ID",
            "-> -3", "Score report failed", "> click Giveup Button", "showRectangle(True)", "scenes: Title");
        Assert.DoesNotContain("Score reported", o);
        // The failure may only show after the Result has waited its 12 seconds, not at once.
        Assert.DoesNotContain("Score report failed", o.Substring(0, o.IndexOf("> wait 12")));
    }

    [Fact]
    public void LoginUploadsTheSavedTotalAndRankingShowsTheBoard()
    {
        var game = new GameProcess();
        game.Run(Stage1);
        string total = game.Pref("TotalHighScore");
        // Login at start uploads the total saved by the first run; quit is what logs the sign-out.
        string o = game.Run("wait 2;click Ranking Button;quit");
        GameProcess.Ordered(o, "[Social] Authenticate", "[Social] ReportScore " + total + " YOUR_LEADERBOARD_ID", "> click Ranking Button",
            "[Social] Leaderboard YOUR_LEADERBOARD_ID: " + total, "> quit", "[PlayGames] SignOut");
    }

    [Fact]
    public void ResultAndRound1ResultShareTheirText()
    {
        var game = new GameProcess();
        // Stage 1 again, a miss first: a clear that scores below the stage's best shares its own score.
        string o = game.Run(Stage1 + "click Touch Panel;wait 2;click Stage Button(Clone)#1;wait 2;tap 320 500;wait 6;"
            + Flick("drag 320 333 600 433 0.1") + Clear1 + "click SNS Button", "ja_JP.UTF-8");
        // The last score on the log belongs to the second clear, the one that started with a miss.
        string score = Regex.Matches(o, @"ScoreValue Text \(\d+, \d+\): (\d+)").Last().Groups[1].Value;
        // The miss spends a ball, so this clear keeps one ball fewer unthrown (3000 less) and the
        // stage best stays the first clear's.
        Assert.True(int.Parse(score) < int.Parse(game.Pref("StageScore1")), score);
        Assert.Contains("[SocialConnector] Share: 【１０００本ボウリング】今回の記録:" + score + " #１０００本ボウリング http://apps.example/bowling", o);
        // The Round1 share text uses the saved Round1 best and a different form from the stage
        // Result's.
        o = game.Run(Round1 + "click SNS Button");
        Assert.Contains("[SocialConnector] Share: [Sousand Bowling]SCORE:" + game.Pref("Round1ChallengeHighScore") + " #１０００本ボウリング http://apps.studio.example/bowling", o);
    }

    [Fact]
    public void AdsAreCalledWhenTheScenesChange()
    {
        string o = new GameProcess().Run("wait 2;click R1Start Button;wait 2;tap 320 500;wait 2;click GiveUpButton;wait 2");
        // On the Title the house banner shows. Entering Round1 swaps it for a banner ad, and
        // giving up plays an interstitial before the house banner returns.
        GameProcess.Ordered(o, "AdvertiseModule_.getInstance_(", "showRectangle(False)", "showHouseBanner(True)", "> click R1Start Button",
            "[Adfurikun] showBannerAd", "showHouseBanner(False)", "rotateRectangle()", "> click GiveUpButton", "[Adfurikun] showIntersAd",
            "[Adfurikun] hideBannerAd", "showHouseBanner(True)");
    }
}
