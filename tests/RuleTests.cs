/*
 * Checks the rules behind the feature tests through the same helpers, each test in its own
 * process. Active turns each round of Xin0 to Xin5 shows into a six-letter string so filter states
 * compare in one assertion.
 */
using System.Linq;
using Xunit;
using static Example;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests
{
    /// <summary>Which of the sample markers each `show` of them found active, as T and F.</summary>
    static string[] Active(string o) =>
        Enumerable.Range(0, Shown(o, "Xin0").Length)
            .Select(k => string.Concat(Enumerable.Range(0, 6).Select(i => Shown(o, "Xin" + i)[k].Contains("active=True") ? 'T' : 'F')))
            .ToArray();

    /// <summary>
    /// Active indexes each name's k-th line, so every round must show all six markers or it throws.
    /// </summary>
    const string ShowMarkers = "show Xin0\nshow Xin1\nshow Xin2\nshow Xin3\nshow Xin4\nshow Xin5\n";

    [Fact]
    public void ChangeNeiBuAfterChangeTypeSwitchesToPeopleAndStays()
    {
        string o = Run("AllSystem ChangeType biaoqian\nAllSystem ChangeNeiBu\nframes 3\nshow P_ren");
        Assert.Contains("android: PeopleDown(\"\")", o);
        Assert.Contains("scale=(1.00, 1.00, 1.00)", Shown(o, "P_ren")[0]);
    }

    [Fact]
    public void PersonOutOfRangeIsHidden()
    {
        // A third value of 100 keeps TX at scale 20, while 300 shrinks it to 0.
        string o = Run("person 0 0 100 Ann user.png p1\nshow TX\nperson 0 0 300 Ann user.png p1\nshow TX");
        string[] tx = Shown(o, "TX");
        Assert.Contains("scale=(20.00, 20.00, 20.00)", tx[0]);
        Assert.Contains("scale=(0.00, 0.00, 0.00)", tx[1]);
    }

    [Fact]
    public void DistanceBandsSetScaleAndHeightAndNearPostsGoOutToThirty()
    {
        // Scale climbs with the offset along x or z: 30 gives 3, 40 gives 5, 80 gives 7, 150 gives
        // 9, and both 250 and 450 give 11. The exact strings also require -0.00 to print with its
        // sign.
        string o = Run(Loaded + ShowMarkers);
        Assert.Equal("Xin1 active=True pos=(150.00, 37.50, -0.00) scale=(9.00, 9.00, 9.00)", Shown(o, "Xin1")[0]);
        Assert.Equal("Xin2 active=True pos=(-30.00, 2.40, 0.00) scale=(3.00, 3.00, 3.00)", Shown(o, "Xin2")[0]);
        Assert.Equal("Xin3 active=True pos=(0.00, 83.33, 250.00) scale=(11.00, 11.00, 11.00)", Shown(o, "Xin3")[0]);
        Assert.Equal("Xin4 active=True pos=(-450.00, 300.00, 0.00) scale=(11.00, 11.00, 11.00)", Shown(o, "Xin4")[0]);
        Assert.Equal("Xin5 active=True pos=(80.00, 16.00, -0.00) scale=(7.00, 7.00, 7.00)", Shown(o, "Xin5")[0]);
        Assert.Contains("text=\"12m\"", o);
    }

    [Fact]
    public void FilterCodesAndAnUnknownOne()
    {
        string o = Run(Loaded + "BuidXin BiaoQianShuaiXuan 2music\n" + ShowMarkers + "BuidXin BiaoQianShuaiXuan 1video\n" + ShowMarkers
            + "BuidXin BiaoQianShuaiXuan 3default\n" + ShowMarkers + "BuidXin BiaoQianShuaiXuan 2default\n" + ShowMarkers);
        // Letters follow Xin0 to Xin5: 2music keeps Xin1 and Xin4, 1video keeps Xin5, 3default
        // repeats that set unchanged, and 2default shows all six.
        Assert.Equal(new[] { "FTFFTF", "FFFFFT", "FFFFFT", "TTTTTT" }, Active(o));
    }

    [Fact]
    public void EmptyTagListClosesLoadingAtOnceAndAReloadWaitsForTheLoadInFlight()
    {
        string o = Run("BuidXin AllRun\nBuidXin RestUrl http://api.example/empty.json\nframes 5\nshow Xin0\n"
            + "BuidXin RestUrl http://api.example/tags.json\nframes 5\nshow Xin0\nBuidXin RestUrl http://api.example/empty.json\nframes 60\nshow Xin5");
        // Splitting at the first Xin0 show counts only what came before it, so the empty list must
        // close loading within those 5 frames.
        Assert.Equal(1, Count(o.Split("Xin0 active")[0], "android: surround_close_loading(\"\")"));
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(o, "Xin0")[0]);
        Assert.Contains("scale=(5.00, 5.00, 5.00)", Shown(o, "Xin0")[1]);
        // Xin5 stays hidden 60 frames after the empty reload sent while the tags load was still
        // running.
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(o, "Xin5")[0]);
    }

    [Fact]
    public void FailedRequestLeavesMarkersHiddenAndAllowsTheNextLoad()
    {
        string o = Run("BuidXin AllRun\nBuidXin RestUrl http://api.example/missing.json\nframes 5\nshow Xin0\nBuidXin RestUrl http://api.example/tags.json\nframes 60\nshow Xin0");
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(o, "Xin0")[0]);
        Assert.Contains("scale=(5.00, 5.00, 5.00)", Shown(o, "Xin0")[1]);
        // The whole run holds one close, so the failed request adds none.
        Assert.Equal(1, Count(o, "surround_close_loading"));
    }

    [Fact]
    public void SurroundHidBlocksTapsUntilCanDoMove()
    {
        string o = Run(Loaded + "press 540 968\nrelease\nframes 5\nSheXianSeJi surround_hid\nframes 200\nshow Xin0\nshow Camera\n"
            + "press 540 968\nrelease\nSheXianSeJi CanDoMove\npress 540 968\nrelease\npress 100 100\nrelease");
        // After surround_hid Xin0 returns to (0, 8, -40) rather than z -900; only the first tap
        // and the one after CanDoMove print _FaSongId.
        Assert.Equal("Xin0 active=True pos=(0.00, 8.00, -40.00) scale=(5.00, 5.00, 5.00)", Shown(o, "Xin0")[0]);
        Assert.EndsWith("blur=off", Shown(o, "Camera")[0]);
        Assert.Equal(2, Count(o, "_FaSongId"));
    }

    [Fact]
    public void TickerReusesItsPoolAfterCloseDM()
    {
        string o = Run("BuidXin SetDmUrl http://api.example/comments.json\nframes 200\nDMOpen CloseDM\nshow DMOpen\nDMOpen OpenDM\nframes 1000\nshow DMOpen");
        string[] texts = Shown(o, "DMT");
        // The first show gives 13 comment lines, all inactive after CloseDM; after OpenDM and 1000
        // frames, 12 or 13 of the later lines are active.
        Assert.DoesNotContain(texts.Take(13), t => t.Contains("active=True"));
        Assert.InRange(texts.Skip(13).Count(t => t.Contains("active=True")), 12, 13);
        Assert.DoesNotContain("error", o);
    }

    [Fact]
    public void ClosedOverlayStartsNoTicker()
    {
        // DanMuOC leaves D_open active and D_close hidden, and a comment url set afterwards starts
        // no line.
        string o = Run("UpChangeSystem DanMuOC\nshow D_open\nshow D_close\nBuidXin SetDmUrl http://api.example/comments.json\nframes 30\nshow DMOpen");
        Assert.StartsWith("D_open active=True", Shown(o, "D_open")[0]);
        Assert.StartsWith("D_close active=False", Shown(o, "D_close")[0]);
        Assert.DoesNotContain("DMT active=True", o);
    }
}
