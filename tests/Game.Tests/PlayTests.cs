using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameProcess;

// Jobs 4-7 of ../shared/JOBS.md (play a stage, its gimmicks, the result, give up), each a fresh process, then the
// score, clear and perfect rules of the result, checked against the numbers a played run prints.
public class PlayTests
{
    const string Straight = "drag 320 333 320 633 0.1", Off = "drag 320 333 600 433 0.1";

    // Stage n from stage select (the first start of a save passes HowTo with one more tap): a show of the loaded
    // Game, a tap that skips the intro cameras, a show of the first ball ready.
    static string Enter(int n, bool first = false) => "click Stage Button(Clone)#" + n + ";wait 2;" + (first ? "tap 320 500;wait 2;" : "")
        + "show;tap 320 500;wait 6;show;";

    // Each flick, waiting out its throw, then a show (the Result once the balls run out or every red pin is down).
    static string Throws(params string[] flicks) => string.Concat(flicks.Select(f => f + ";wait 16;")) + "show;";

    static int Value(string o, string name) => int.Parse(Regex.Match(o, Regex.Escape(name) + @"( \(\d+, \d+\))?: (\d+)").Groups[2].Value);

    [Fact]
    public void FlickThrowsTheBallThatKnocksDownCountedPinsAndASlowerFlickKnocksOthers()
    {
        var down = new int[2];
        for (int i = 0; i < 2; i++)
        {
            string[] s = new GameProcess().Run(ToStageSelect + Enter(1, true) + Throws("drag 320 333 380 633 " + (i == 0 ? "0.1" : "0.4"))).Split("> show");
            Assert.Contains("scenes: Game, Stage1", s[1]);
            Assert.Equal(5, Count(s[1], "Remain Ball Image"));
            Assert.Contains("NumberCounter Panel Numer: 0\nNumberCounter Panel Denom: 54", s[2]);
            Assert.Equal(3, Count(s[2], "RedPin"));
            Assert.Equal(4, Count(s[2], "Remain Ball Image"));
            GameProcess.Ordered(s[2], "se_ball", "se_hit_pin");
            Assert.Equal(3, Count(s[3], "Remain Ball Image"));
            down[i] = Value(s[3], "NumberCounter Panel Numer");
            Assert.True(down[i] > 0);
        }
        Assert.NotEqual(down[0], down[1]);
        // Each pin's update group comes round every few frames, so the counter has every hit pin half a second on.
        string[] t = new GameProcess().Run(ToStageSelect + Enter(1, true) + Straight + ";wait 0.5;show;wait 16;show").Split("> show");
        Assert.Equal(Value(t[4], "NumberCounter Panel Numer"), Value(t[3], "NumberCounter Panel Numer"));
    }

    [Fact]
    public void StagesPlayBombsChainRedPinsGiftBoxExplosiveBallBumperAndTilt()
    {
        string[] s = new GameProcess().Run(ToStageSelect + Enter(2, true) + Straight + ";wait 6;show;click GiveUpButton;wait 2;"
            + Enter(7) + "drag 320 333 200 633 0.1;wait 3.5;show;wait 3;click GiveUpButton;wait 2;"
            + Enter(3) + "drag 320 333 250 633 0.1;wait 2;click GiveUpButton;wait 2;"
            + Enter(6) + "tilt 0.5 0 -1;" + Straight + ";wait 3;show").Split("> click Stage Button");
        // Stage 2: the ball sets off the near bomb, whose blast sets off the far one through its chain; the red pins
        // that fall drop their label with a Nice; the gift box falls, shows its figure and the figure-got effect plays;
        // the ball falls off the lane end into the bottom trigger, which ends the throw before its time limit.
        Assert.True(Count(s[1], "se_bomb") >= 2);
        GameProcess.Ordered(s[1], "RedPin", "se_hit_figure", "se_hit_redpin", "se_nice", "se_yah", "se_get");
        string after = s[1].Split("> show")[3];
        Assert.Equal(3 - Count(s[1], "se_hit_redpin"), Count(after, "RedPin"));
        Assert.DoesNotContain("GiftBox", after);
        Assert.Equal(3, Count(after, "Remain Ball Image"));
        // Stage 7: the explosive ball, next after the first throw, counts down in red and blows up.
        Assert.Matches(@"TargetNameText\(Clone\) \(320, 427\): 2\.\d\d\n", s[2]);
        GameProcess.Ordered(s[2], ": 2.", "se_bomb", "> click GiveUpButton");
        // Stage 3: the bumper.
        GameProcess.Ordered(s[3], "se_ball", "se_bumper");
        // Stage 6: a tilted phone pulls the straight flick right into the gift box three metres off the middle.
        GameProcess.Ordered(s[4], "> tilt 0.5 0 -1", "se_ball", "se_hit_figure");
    }

    [Fact]
    public void PerfectResultShowsAndSavesEverythingAndATapReturnsToStageSelectWithAnAd()
    {
        var game = new GameProcess();
        string o = game.Run(ToStageSelect + Enter(10, true) + Throws("tap 440 400;drag 440 333 294 433 0.1", "tap 40 400;drag 40 333 272 633 0.2",
            "tap 460 400;drag 460 333 511 583 0.1", "tap 200 400;drag 200 333 303 533 0.1") + "click Touch Panel;wait 2;show");
        string score = Value(o, "ScoreValue Text").ToString();
        GameProcess.Ordered(o, "se_perfect", "se_clear", "[Social] ReportScore " + score + " YOUR_LEADERBOARD_ID", "scenes: Result\nNewRecord Text (470, 818): NEW!\n"
            + "ScoreValue Text (320, 768): " + score + "\nPerfect Text (320, 868): PERFECT!!\nDownPins Text (320, 668): 54 / 54\n", "> click Touch Panel",
            "showRectangle(False)", "[Adfurikun] showIntersAd", "scenes: StageSelect", "StageCleared Image (548, 608): [select_icon_perfect]");
        Assert.Equal(score, game.Pref("StageScore10"));
        Assert.Equal(score, game.Pref("TotalHighScore"));
        Assert.Equal("1", game.Pref("StagePerfect10"));
        Assert.Equal("1", game.Pref("OpendStageGiftBox10"));
        Assert.Equal("1", game.Pref("GotFigureType10"));
    }

    [Fact]
    public void GiveUpLeavesToStageSelectAndSavesNothing()
    {
        var game = new GameProcess();
        string o = game.Run(ToStageSelect + Enter(2, true) + Straight + ";wait 6;click GiveUpButton;wait 2;show");
        GameProcess.Ordered(o, "se_hit_figure", "se_hit_redpin", "> click GiveUpButton", "[Adfurikun] showIntersAd", "se_ok", "scenes: StageSelect");
        Assert.Equal("0", game.Pref("StageScore2"));
        foreach (string key in new[] { "TotalHighScore", "StagePerfect2", "OpendStageGiftBox2", "GotFigureType2" })
            Assert.Null(game.Pref(key));
    }

    // The plays of one run, each from its stage button to its Result.
    static string[] Plays(GameProcess game, string script) => game.Run(ToStageSelect + script).Split("> click Stage Button").Skip(1).ToArray();

    [Fact]
    public void ScoreClearAndPerfectFollowTheirRulesAndOnlyAClearIsSaved()
    {
        var game = new GameProcess();
        string[] plays = Plays(game, Enter(1, true) + Throws(Straight, "drag 320 380 155 680 0.1", "drag 320 333 494 633 0.1")
            + "click Touch Panel;wait 2;" + Enter(2) + Throws(Straight, Off, Off, Off, Off));
        var kinds = plays.Select((p, i) =>
        {
            string[] shows = p.Split("> show");
            string result = shows[3];
            int balls = Count(shows[1], "Remain Ball Image"), pins = Value(result, "DownPins Text"), reds = Count(p, "se_hit_redpin");
            int score = Value(result, "ScoreValue Text");
            bool gift = p.Contains("se_hit_figure"), clear = p.Contains("se_clear");
            // Each ball left unthrown adds 3000.
            Assert.Equal(pins * 10 + reds * 1000 + (gift ? 3000 : 0) + (clear ? 1000 : 0) + (balls - Count(p, "se_ball")) * 3000, score);
            // A clear is every red pin down; a fail comes only once every ball of the rack has been thrown.
            Assert.Equal(clear, reds == Count(shows[2], "RedPin"));
            if (!clear) Assert.Equal(balls, Count(p, "se_ball"));
            // Only a clear saves its score (NEW! on the first); PERFECT!! needs every pin down.
            Assert.Equal(clear ? score : 0, int.Parse(game.Pref("StageScore" + (i + 1))));
            Assert.Equal(clear, result.Contains("NEW!"));
            bool perfect = clear && Regex.IsMatch(result, @"DownPins Text \(\d+, \d+\): (\d+) / \1\n");
            Assert.Equal(perfect, result.Contains("PERFECT!!"));
            Assert.Equal(perfect ? "1" : null, game.Pref("StagePerfect" + (i + 1)));
            return (gift, clear, clear ? score : 0);
        }).ToArray();
        Assert.Equal(new[] { (false, true), (true, false) }, kinds.Select(k => (k.gift, k.clear)).ToArray());
        Assert.Equal(kinds.Sum(k => k.Item3).ToString(), game.Pref("TotalHighScore"));
    }
}
