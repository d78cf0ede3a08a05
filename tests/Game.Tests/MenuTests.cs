/*
 * Plays the menus end to end through GameProcess scripts and checks the printed scene lists,
 * button positions, sprites and saved prefs. Several Run calls on one GameProcess share its prefs
 * file, so clears and shown flags carry into later runs. Play builds the script for one stage, and
 * Shows cuts the output at each show command.
 */
using System;
using System.Linq;
using Xunit;
using static GameProcess;

// Jobs 2, 3, 8 and 16 of ../shared/JOBS.md: stage select, HowTo, collection and links, each a fresh process.
public class MenuTests
{
    // Plays stage n from stage select with flicks dx from the ball, one aimed at each red pin, the one in front
    // last (the first start of a save passes HowTo with one more tap), then taps the result back to stage select.
    static string Play(int n, bool first, params int[] dx) => "click Stage Button(Clone)#" + n + ";wait 2;" + (first ? "tap 320 500;wait 2;" : "")
        + "tap 320 500;wait 6;" + string.Concat(dx.Select(x => Flick("drag 320 333 " + (320 + x) + " 633 0.1")))
        + "wait 3;click Touch Panel;wait 2;";

    /// <summary>
    /// Element 0 is everything before the first show, so s[k] holds what followed the k-th show.
    /// For example, "a&gt; showB&gt; showC" gives a, B and C.
    /// </summary>
    static string[] Shows(string o) => o.Split("> show");

    [Fact]
    public void ClearingFiveStagesOpensFiveMoreWithThePopupAndButtonsShowTheSave()
    {
        var game = new GameProcess();
        Assert.DoesNotContain("Popup Text", game.Run(ToStageSelect + "show"));
        // A fresh save has StageScore10 at 0 and no StageScore11, the boundary that the fifth
        // clear moves up to 15.
        Assert.Equal("0", game.Pref("StageScore10"));
        Assert.Null(game.Pref("StageScore11"));
        // Only this call sets first, because every later run reuses this save.
        game.Run(ToStageSelect + Play(1, true, -165, 174, 0));
        game.Run(ToStageSelect + Play(2, false, 0, -75, 0));
        game.Run(ToStageSelect + Play(3, false, 200, 100, 0));
        game.Run(ToStageSelect + Play(4, false, 0, 275, 0));
        string[] s = Shows(game.Run(ToStageSelect + Play(5, false, -250, -300, 0) + "show;click Popup Button;wait 1;drag 500 600 300 600 0.3;wait 1;show;"
            + "click Stage Button(Clone)#16;click Page Back Button;wait 1;show;click Collection Button;wait 2;show;click StageSelect Button;wait 2;click Title Button;wait 2;show"));
        Assert.Contains("Popup Text (320, 568): 5 new stages opened", s[1]);
        Assert.Contains("Stage Button(Clone) (84, 776): [select_num_01]\nStageCleared Image (84, 776): [select_icon_clear]\nStage Button(Clone) (200, 776): [select_num_02]\n"
            + "StageCleared Image (200, 776): [select_icon_clear]\nGiftBox Image (200, 776): [select_icon_giftbox]\n", s[1]);
        Assert.Contains("Stage Button(Clone) (548, 440): [select_num_15]\nStage Button(Clone) (84, 272): [select_lock]", s[1]);
        Assert.Equal("0", game.Pref("StageScore15"));
        Assert.DoesNotContain("Popup Text", s[2]);
        // The drag moved stage 1's button from x 84 to -556, one 640-wide page, and its old place
        // now shows a lock.
        Assert.Contains("Stage Button(Clone) (-556, 776): [select_num_01]", s[2]);
        Assert.Contains("Stage Button(Clone) (84, 776): [select_lock]", s[2]);
        Assert.Contains("error: button Stage Button(Clone) is not interactable", s[2]);
        Assert.Contains("Stage Button(Clone) (84, 776): [select_num_01]", s[3]);
        Assert.Contains("scenes: Collection", s[4]);
        Assert.Contains("scenes: Title", s[5]);
    }

    [Fact]
    public void FirstStageStartPassesHowToAndTitleHowToAndRound1HowToAreRemembered()
    {
        var game = new GameProcess();
        string[] s = Shows(game.Run(ToStageSelect + "click Stage Button(Clone)#1;wait 2;show;tap 320 500;wait 2;show;click GiveUpButton;wait 2;"
            + "click Stage Button(Clone)#1;wait 2;show;click GiveUpButton;wait 2;click Title Button;wait 2;click HowTo Button;wait 2;show;tap 320 500;wait 2;show;"
            + "click R1Start Button;wait 2;show;tap 320 500;wait 2;show"));
        string[] scenes = { "HowTo", "Game, Stage1", "Game, Stage1", "HowTo", "Title", "Round1HowTo", "Game, Round1Stage1" };
        // The index is i + 1 because s[0] is the text before the first show. The trailing newline
        // stops a shorter list matching a longer one.
        for (int i = 0; i < scenes.Length; i++) Assert.Contains("scenes: " + scenes[i] + "\n", s[i + 1]);
        Assert.Equal("1", game.Pref("HowToScene.Shown"));
        Assert.Equal("1", game.Pref("Round1HowToScene.Shown"));
        // A third run on the same save goes from R1Start straight to the round's stage, skipping
        // Round1HowTo because its Shown flag is 1.
        Assert.Contains("scenes: Game, Round1Stage1\n", game.Run("wait 2;click R1Start Button;wait 2;show"));
    }

    [Fact]
    public void CollectionShowsTheFigureGotInJapaneseAndPagesAndLeaves()
    {
        var game = new GameProcess();
        string[] s = Shows(game.Run(ToStageSelect + Play(2, true, 0, -75, 0) + "click Collection Button;wait 2;show;click Page Next Button;wait 1;show;"
            + "drag 500 600 200 600 0.3;wait 1;show;click StageSelect Button;wait 2;show;click Collection Button;wait 2;click Title Button;wait 2;show", "ja_JP.UTF-8"));
        Assert.Equal("1", game.Pref("GotFigureType2"));
        Assert.Contains("Text (80, 738): ？？？\nText (240, 738): ゲームカセット\nText (400, 738): ？？？\n", s[1]);
        Assert.Contains("Collected Item(Clone) (176, 888): [collection_icon_02]", s[1]);
        // s[1] holds 39 ？？？ labels beside the one named figure, in the locale set by the ja_JP
        // lang argument.
        Assert.Equal(39, Count(s[1], "？？？"));
        Assert.Contains("Text (-400, 738): ゲームカセット", s[2]);
        // Each page step shifts the labels 640 to the left: 240 becomes -400 after Page Next, then
        // -1040 after the drag.
        Assert.Contains("Text (-1040, 738): ゲームカセット", s[3]);
        Assert.Contains("scenes: StageSelect", s[4]);
        Assert.Contains("scenes: Title", s[5]);
    }

    [Fact]
    public void TitleLinkButtonOpensItsUrl()
    {
        // The newlines pin the sound line and the OpenURL line directly after the click, with
        // nothing printed between them.
        Assert.Contains("> click Selmevan Button\n[Audio] PlayOneShot se_ok on Sound#1\nOpenURL: http://api.studio.example/app_android/index.html\n",
            new GameProcess().Run("wait 2;click Selmevan Button"));
    }
}
