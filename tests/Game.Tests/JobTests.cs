using Xunit;

// One short test a job of ../shared/JOBS.md, each a fresh process started as a player starts the app.
public class JobTests
{
    [Fact]
    public void BootReachesTitleWithRound1BannerRankingLoginAndAds()
    {
        var game = new GameProcess();
        string o = game.Run("wait 2;show");
        Assert.Contains("scenes: Title, CommonScene", o);
        Assert.Contains("[RMC] app_init YOUR_RMC_APP_ID -> 0", o);
        Assert.Contains("ShowRound1StartBanner", o);
        Assert.Contains("R1Start Text", o);
        Assert.Contains("[Social] Authenticate", o);
        Assert.Contains("showHouseBanner(True)", o);
    }
}
