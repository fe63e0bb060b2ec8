/*
 * Each test feeds one newline-separated script to Run, which starts a fresh process, so no state
 * carries between tests. Scripts mix object-and-command lines such as `BuidXin AllRun`, `frames
 * N`, `press`/`release`/`key` input at screen coordinates, `person` rows and `show NAME` dumps.
 * Assertions read all of the printed text: exact state lines picked by Shown, substrings for the
 * `android:` and `ios:` call lines, and totals from Count.
 */
using System.IO;
using Xunit;
using static Example;

/// <summary>One test for each thing the app does, through the example.</summary>
public class FeatureTests
{
    [Fact]
    public void HostChangesViewAndChangeNeiBuFlipsBack()
    {
        // Each `show` prints one line, so the first P_ren entry is from before ChangeNeiBu and the
        // second is from two frames after it.
        string o = Run("AllSystem ChangeType people\nshow P_ren\nshow B_biao\nAllSystem ChangeNeiBu\nframes 2\nshow P_ren");
        Assert.Equal(new[] { "P_ren active=True pos=(0.00, 0.00, 0.00) scale=(1.00, 1.00, 1.00)", "P_ren active=True pos=(0.00, 0.00, 0.00) scale=(0.00, 0.00, 0.00)" }, Shown(o, "P_ren"));
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(o, "B_biao")[0]);
        Assert.DoesNotContain("PeopleDown", o);
    }

    [Fact]
    public void ScreenshotWritesAPng()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
        Run("AllSystem JiePin " + path);
        byte[] png = File.ReadAllBytes(path);
        // Only the first 24 bytes are compared with a fixed sequence; the range slice throws if
        // the file is shorter than that.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 4, 56, 0, 0, 7, 128 }, png[..24]);
        File.Delete(path);
    }

    [Fact]
    public void TagListPlacesMarkersOneByOne()
    {
        // Two frames after RestUrl the load has begun but Xin5 is still hidden, while 60 more
        // frames bring Xin0 to its place; that gap shows markers arrive one at a time.
        string o = Run("BuidXin AllRun\nBuidXin RestUrl http://api.example/tags.json\nframes 2\nshow Xin5\nframes 60\nshow Xin0\nshow Lizi");
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(o, "Xin5")[0]);
        Assert.Equal("Xin0 active=True pos=(0.00, 8.00, -40.00) scale=(5.00, 5.00, 5.00)", Shown(o, "Xin0")[0]);
        Assert.Contains("Long active=True pos=(0.00, 0.00, 0.00) scale=(1.00, 1.00, 1.00) text=\"40m\"", o);
        // The backslashes are doubled in the C# literal, so the output must hold the characters
        // backslash-r backslash-n, not real line breaks.
        Assert.Contains("text=\"Lake\\r\\nside\\r\\n .....\"", o);
        Assert.Contains("TuPian active=True pos=(0.00, 0.00, 0.00) scale=(1.00, 1.00, 1.00) texture=2x2", o);
        Assert.StartsWith("Lizi active=True", Shown(o, "Lizi")[0]);
        // Count splits on the text and subtracts one: output holding the call once splits into two
        // pieces, giving 1, so a second close fails the test.
        Assert.Equal(1, Count(o, "android: surround_close_loading(\"\")"));
    }

    [Fact]
    public void FilterKeepsOneSex()
    {
        // Loaded ends with 60 frames, so every marker is placed before the filter runs; code
        // 0default keeps Xin0 and turns Xin1 off.
        string o = Run(Loaded + "BuidXin BiaoQianShuaiXuan 0default\nshow Xin0\nshow Xin1");
        Assert.StartsWith("Xin0 active=True", Shown(o, "Xin0")[0]);
        Assert.StartsWith("Xin1 active=False", Shown(o, "Xin1")[0]);
    }

    [Fact]
    public void PauseHoldsDelayedMarkersAndAllStopHoldsTheReset()
    {
        // AllStop right after AllRun keeps Xin0 hidden through 20 frames; later, StopGame three
        // frames into a new AllRun holds Xin5 at scale 0 until PlayGame lets it reach 7.
        string o = Run("BuidXin AllRun\nBuidXin AllStop\nBuidXin RestUrl http://api.example/tags.json\nframes 20\nshow Xin0\n"
            + "BuidXin AllRun\nframes 3\nBuidXin StopGame\nframes 50\nshow Xin5\nBuidXin PlayGame\nframes 50\nshow Xin5");
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(o, "Xin0")[0]);
        string[] xin5 = Shown(o, "Xin5");
        Assert.Contains("scale=(0.00, 0.00, 0.00)", xin5[0]);
        Assert.Contains("scale=(7.00, 7.00, 7.00)", xin5[1]);
        Assert.Equal(1, Count(o, "surround_close_loading"));
    }

    [Fact]
    public void CommentsFlyLeftInTurn()
    {
        string o = Run("BuidXin SetDmUrl http://api.example/comments.json\nframes 30\nshow DMOpen\nframes 20\nshow DMOpen");
        // Written as 1 + 2: one active comment line at the show after 30 frames, two at the show
        // 20 frames later.
        Assert.Equal(1 + 2, Count(o, "DMT active=True"));
        Assert.Matches("DMT active=True pos=\\(\\d+\\.\\d\\d, -?\\d+\\.00, 0\\.00\\) scale=\\(1\\.00, 1\\.00, 1\\.00\\) text=\"first\" color=Color \\{ r = (1|0\\.4)", o);
        Assert.Contains("text=\"second\"", o);
    }

    [Fact]
    public void FocusShowsOnePostAndRestoresTheList()
    {
        // BiaoQianChange swaps the list for one focused post, and BiaoQianHuanYuan undoes each
        // change, which the paired arrays below check in order.
        string o = Run(Loaded + "BuidXin BiaoQianChange http://api.example/post.json\nframes 3\nshow BuidXin\nshow OtherBiaoQian\nshow JianTou\nshow HuanYuan\n"
            + "BuidXin BiaoQianHuanYuan\nshow BuidXin\nshow OtherBiaoQian\nshow HuanYuan\nOtherBiaoQian MoveOn");
        Assert.Equal(new[] { "BuidXin active=True pos=(0.00, 0.00, 0.00) scale=(0.00, 0.00, 0.00)", "BuidXin active=True pos=(0.00, 0.00, 0.00) scale=(1.00, 1.00, 1.00)" }, Shown(o, "BuidXin"));
        Assert.Equal(new[] { "OtherBiaoQian active=True pos=(0.00, 12.00, 60.00) scale=(7.00, 7.00, 7.00)", "OtherBiaoQian active=True pos=(0.00, 12.00, 60.00) scale=(0.00, 0.00, 0.00)" }, Shown(o, "OtherBiaoQian"));
        Assert.EndsWith("scale=(1.00, 1.00, 1.00) facing=(0.00, 0.24, 0.97)", Shown(o, "JianTou")[0]);
        Assert.StartsWith("HuanYuan active=True", Shown(o, "HuanYuan")[0]);
        Assert.StartsWith("HuanYuan active=False", Shown(o, "HuanYuan")[1]);
        // The restore prints BiaoQianFanHui, and the final MoveOn sends the focused post's id m7.
        Assert.Contains("android: BiaoQianFanHui(\"\")", o);
        Assert.Contains("ios: _moodIDUp(\"m7\")", o);
    }

    [Fact]
    public void MaskOpensAndCloses()
    {
        string o = Run("BuidXin OpenZheZhao\nshow ZheZhao\nBuidXin CloseZheZhao\nshow ZheZhao");
        string[] mask = Shown(o, "ZheZhao");
        Assert.StartsWith("ZheZhao active=True", mask[0]);
        Assert.StartsWith("ZheZhao active=False", mask[1]);
    }

    [Fact]
    public void TapOpensThePostAndTellsTheNativeApp()
    {
        string o = Run(Loaded + "press 540 968\nrelease\nframes 200\nshow Xin0");
        // The seven calls are matched as one newline-joined block, so their order is fixed and no
        // other line may come between them.
        Assert.Contains("ios: _FaSongId(\"u1\")\nios: _FaSongImage(\"pic.png\")\nios: _FaSongText(\"Morning run\")\nios: _FaSongType(\"picture\")\n"
            + "ios: _UserImageOn(\"user.png\")\nios: _moodIDUp(\"m1\")\nios: _OpenXiangxi()", o);
        Assert.Equal("Xin0 active=True pos=(0.00, 0.00, -900.00) scale=(5.00, 5.00, 5.00)", Shown(o, "Xin0")[0]);
    }

    [Fact]
    public void HoldPopsThePost()
    {
        // Sixty frames between press and release make this a hold on Xin1, which shrinks to scale
        // 0 where a Flagments clone appears at the same position.
        string o = Run(Loaded + "press 690 997\nframes 60\nrelease\nshow Xin1\nshow SheXianSeJi\nshow MAc");
        Assert.Equal("Xin1 active=True pos=(150.00, 37.50, -0.00) scale=(0.00, 0.00, 0.00)", Shown(o, "Xin1")[0]);
        Assert.Contains("Flagments(Clone) active=True pos=(150.00, 37.50, -0.00)", o);
        Assert.EndsWith("playing", Shown(o, "MAc")[0]);
        Assert.Contains("android: XiaoShiZhenDong(\"\")", o);
        Assert.DoesNotContain("_FaSongId", o);
    }

    [Fact]
    public void RubbetHidesAndReleaseOnTheOnePostReturns()
    {
        string o = Run(Loaded + "press 240 460\nrelease\nshow Rubbet\nBuidXin BiaoQianChange http://api.example/post.json\nframes 3\npress 540 972\nrelease\nframes 2\nshow BuidXin");
        Assert.StartsWith("Rubbet active=False", Shown(o, "Rubbet")[0]);
        Assert.Contains("android: BiaoQinOnePassd(\"\")", o);
        Assert.DoesNotContain("BiaoQianFanHui", o);
        Assert.Contains("scale=(1.00, 1.00, 1.00)", Shown(o, "BuidXin")[0]);
    }

    [Fact]
    public void PeopleTapHoldAndOnePerson()
    {
        // Per the TX lines, person slot 0 sits at x -200 and slot 1 at x 0; the tap at 340 660
        // reports p1, and the held press at 540 660 shrinks slot 1's bubble.
        string o = Run("BuidXin AllRun\nAllSystem ChangeType people\nperson 0 0 100 Ann user.png p1\nperson 1 1 100 Bob user.png p2\n"
            + "press 340 660\nrelease\npress 540 660\nframes 60\nrelease\nshow BuildZhouBian\npress 540 1260\nrelease\nshow otherpeople");
        Assert.Contains("android: PeopleXiangjiOpen(\"p1\")", o);
        Assert.DoesNotContain("PeopleXiangjiOpen(\"p2\")", o);
        Assert.Contains("android: XiaoShiZhenDong(\"\")", o);
        // No `show TX` is sent, so these lines come from the later shows; held slot 1 must read
        // scale 0 while slot 0 keeps 20.
        Assert.Equal(new[] { "TX active=True pos=(-200.00, -300.00, 0.00) scale=(20.00, 20.00, 20.00)", "TX active=True pos=(0.00, -300.00, 0.00) scale=(0.00, 0.00, 0.00)" }, Shown(o, "TX")[..2]);
        Assert.Contains("android: PeopleOnePassd(\"\")", o);
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Shown(o, "otherpeople")[0]);
    }

    [Fact]
    public void HostTouchControls()
    {
        // A 60-frame hold between StopSheXian and StartSheXian prints no calls, neither does a
        // press spanning RestName, the two Camera shows must give blur=on and blur=off, and after
        // CloseGame no MuBiao line is printed.
        string o = Run(Loaded + "SheXianSeJi StopSheXian\npress 540 968\nframes 60\nrelease\nSheXianSeJi StartSheXian\nshow Camera\nSheXianSeJi CloseGs\nshow Camera\n"
            + "SheXianSeJi OpenGs\npress 540 968\nSheXianSeJi RestName\nrelease\nSheXianSeJi CloseGame\nshow MuBiao");
        Assert.DoesNotContain("_FaSongId", o);
        Assert.DoesNotContain("XiaoShiZhenDong", o);
        Assert.Contains("blur=on", o);
        Assert.Contains("blur=off", o);
        Assert.Empty(Shown(o, "MuBiao"));
    }

    [Fact]
    public void PeopleBubbleFilledAndLocked()
    {
        // CloseButton locks TX: a row with 300 leaves it at scale 20, and the show after
        // OpenButton, with no new row, already reads 0.
        string o = Run("person 0 0 100 Ann user.png p1\nperson 3 1 50 Cy user.png p9\nshow TX\nTX CloseButton\nperson 0 0 300 Ann user.png p1\nshow TX\nTX OpenButton\nshow TX\nperson 3 1 50 Cy missing.png p9");
        Assert.Equal(new[] { "TX active=True pos=(-200.00, -300.00, 0.00) scale=(20.00, 20.00, 20.00)", "TX active=True pos=(-200.00, -300.00, 0.00) scale=(20.00, 20.00, 20.00)", "TX active=True pos=(-200.00, -300.00, 0.00) scale=(0.00, 0.00, 0.00)" }, Shown(o, "TX")[..3]);
        Assert.Contains("Name active=True pos=(0.00, 0.00, 0.00) scale=(1.00, 1.00, 1.00) text=\"Ann\"", o);
        Assert.Contains("W active=True", o);
        Assert.Contains("M active=False", o);
        Assert.Contains("texture=2x2", o);
        Assert.Equal(2, Count(o, "android: surround_close_loading(\"\")"));
    }

    [Fact]
    public void SliderFills()
    {
        string o = Run("show Progress");
        Assert.EndsWith("fill=0.337", Shown(o, "down")[0]);
        Assert.EndsWith("fill=0.542", Shown(o, "shang")[0]);
    }

    [Fact]
    public void KeyWMovesTextTowardMuBiao()
    {
        Assert.StartsWith("MoveText active=True pos=(270.00, 0.00, -90.00)", Shown(Run("key W\nshow MoveText"), "MoveText")[0]);
    }

    [Fact]
    public void ScreenNeverSleeps()
    {
        Assert.Contains("screen sleep timeout -1", Run(""));
    }

    [Fact]
    public void SdkReachesTheNativeFunctions()
    {
        // The expected text joins SendID's call straight to PeopleDown's, so OneLoad prints no iOS
        // line between them.
        string o = Run("sdk SendID 42\nsdk OneLoad\nsdk PeopleDown");
        Assert.Contains("ios: _FaSongId(\"42\")\nios: _peopleDown()\n", o);
    }
}
