/*
 * Runs the built game in separate processes through GameProcess scripts and checks what it prints
 * and what it saves to its prefs. The first test calls Run twice on one GameProcess, so the second
 * run reads the prefs file the first run wrote.
 */
using System;
using Xunit;

// Jobs 13-15 of ../shared/JOBS.md: the debug parameter pages, the debug log and sound, each a fresh process.
public class DebugSoundTests
{
    const string ToStage1 = GameProcess.ToStageSelect + "click Stage Button(Clone)#1;";

    [Fact]
    public void DebugPagesSaveOnCloseAndComeBackAfterARestart()
    {
        var game = new GameProcess();
        // Left wraps to the last page (Bumper); its BounceCombine (#90) stays at its top, Maximum, then steps down;
        // a held plus repeats DynamicFriction (#86) from 0.6 up to its max, 1.
        game.Run(ToStage1 + "wait 2;tap 320 500;wait 2;tap 320 500;wait 6;click DebugParam Button;click Left Button;"
            + "click Plus Button#90;click Minus Button#90;hold Plus Button#86 3;click Plus Button#5;click DebugParam Button;wait 3");
        // The one Minus step down from the top leaves 2, which the second run shows as
        // BounceCombine Minimum.
        Assert.Equal("2", game.Pref("BumperPM.BounceCombine"));
        Assert.Equal("1", game.Pref("BumperPM.DynamicFriction"));
        Assert.Equal("1", game.Pref("CutIntroduction"));
        // This restart reuses the prefs file, so the saved CutIntroduction and BounceCombine
        // values come back on the page and in the log.
        string o = game.Run(ToStage1 + "wait 3;click DebugParam Button;show;click Left Button;show;click Log Button");
        GameProcess.Ordered(o, "Play bgm_intro", "Play bgm_main", "> click DebugParam Button", "CutIntroduction: true", "> click Left Button",
            "Bumper バンパー", "BounceCombine: Minimum", "===== Log Start =====", "---CommonParams---", "---Bumper---",
            "PM.BounceCombine : Minimum", "===== Log End =====");
    }

    [Fact]
    public void DebugLogGathersLinesAndLogClearEmptiesIt()
    {
        // The first click comes before activation and prints a lowercase error, which passes Run's
        // case-sensitive check for "ERROR".
        string o = new GameProcess().Run("wait 2;click DebugLog Button;activate DebugLog Panel;activate DebugLog Button;show;"
            + "click DebugLog Button;show;click Start Button;wait 2;click Title Button;wait 2;show");
        // Shown text spells line breaks as a backslash and n, hence the doubled backslashes here,
        // unlike the raw console line checked first.
        const string log = "---- RMCAppInit ----\\nserverURL = http://rmc.example/proto\\nappID = YOUR_RMC_APP_ID\\nappVersionCode = 1\\n"
            + "urlSchemeRMC = com.meldalor.bowling://jalnerel_rmc\\nretInit = 0\\nEndRMCAppInit begin\\nShowRound1StartBanner\\n";
        GameProcess.Ordered(o, "---- RMCAppInit ----\n", "error: no active button DebugLog Button", "> show", "> click DebugLog Button",
            "Text (320, 568): \\n" + log + "\n", "> click Title Button", "Text (320, 568): " + log + "\n");
        // No text is printed at (320, 568) until the second click, even though the panel was
        // already shown once.
        Assert.DoesNotContain("Text (320, 568)", o.Substring(0, o.IndexOf("> click DebugLog Button\n> show", StringComparison.Ordinal)));
    }

    [Fact]
    public void BgmAndSePlayOnTheirChannelsWhenCalled()
    {
        string o = new GameProcess().Run(ToStage1 + "wait 2;tap 320 500;wait 2;tap 320 500;wait 6;drag 320 333 320 633 0.1;wait 5;"
            + "click GiveUpButton;wait 3");
        // Bgm always plays on Sound#0 and is stopped before the next one starts, se_ok is a
        // one-shot on Sound#1, and the Sound#15 pin hit must print before the Sound#14 one.
        GameProcess.Ordered(o, "> click Start Button", "PlayOneShot se_ok on Sound#1", "Play bgm_stageselect on Sound#0",
            "> click Stage Button(Clone)#1", "Stop bgm_stageselect on Sound#0", "PlayOneShot se_ok on Sound#1",
            "Play bgm_intro on Sound#0", "Play se_cheer on Sound#6", "> wait 6", "Stop bgm_intro on Sound#0", "Play bgm_main on Sound#0",
            "> drag", "Play se_ball on Sound#3", "Play se_hit_pin on Sound#15", "Play se_hit_pin on Sound#14",
            "> click GiveUpButton", "Stop bgm_main on Sound#0", "PlayOneShot se_ok on Sound#1", "Play bgm_stageselect on Sound#0");
    }
}
