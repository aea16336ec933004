// HighRisers through the host: its four jobs, then the rules they rest on.
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Every run goes through the HighRisers scene. The facts check the printed output, the object
/// states, and HighRisersManager and WatchVideoContinue called directly.
/// </summary>
public class HighRisersTests
{
    /// <summary>
    /// A 0.1 s wait is put in front of each script before any click reaches the scene.
    /// </summary>
    static string Run(string commands) { return Host.Run("HighRisers", "wait 0.1\n" + commands); }
    static bool Active(string name) { return Host.Find(name).activeInHierarchy; }
    static float Y(string name) { return Host.Find(name).transform.position.y; }
    /// <summary>
    /// Because Regex is used, the text passed in is read as a pattern. The strings passed here
    /// contain no metacharacters.
    /// </summary>
    static int Count(string output, string s) { return Regex.Matches(output, s).Count; }

    [Fact]
    public void ALevelButtonStartsTheLevel()
    {
        // Level2 must switch the screen to portrait and show HandDB with the Tips armature at the
        // origin, then hide it after 2.1 s. The BJ0 sprite becomes BG2, BJ3 and BJ4 are on, and
        // BJ1 is off.
        string output = Run("click Level2\nshow HandDB\nwait 2.1\n");
        Assert.Contains("[screen] Portrait\n", output);
        Assert.Contains("HandDB: active pos=(0.00, 0.00, 0.00) armature=Tips", output);
        Assert.False(Active("HandDB"));
        Assert.False(Active("LevelUI"));
        Assert.Equal("BG2", Host.Find("BJ0").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Active("BJ3") && Active("BJ4") && !Active("BJ1"));
    }

    [Fact]
    public void ClimbingToTheTopShowsTheNextScreenOnce()
    {
        // Holding for 16 s climbs level 1 to 75m. The success screen plays once, and BG ends with
        // 10 children.
        string output = Run("click Level1\ndown 0 0\nwait 16\n");
        Assert.Equal(1, Count(output, "play 成功界面"));
        Assert.Equal("75m", Host.Find("HighText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(10, Host.Find("BG").transform.childCount);
        Assert.True(Active("NextUI"));
    }

    [Fact]
    public void AFaultOffersTheVideoAndTheSecondFailureEnds()
    {
        // The fault at 5 s offers the video. After WatchBtn and a further 30 s, the second failure
        // shows the fail screen once and leaves the player near y 34.1.
        string output = Run("click Level2\ndown 0 0\nwait 5\nclick WatchBtn\ndown 0 0\nwait 30\n");
        Assert.Contains("[activity] ShowMyVideoAd()", output);
        Assert.Equal(1, Count(output, "play 失败界面"));
        Assert.Equal(34.1f, Y("Player"), 1);
        Assert.True(Active("ReturnUI"));
    }

    [Fact]
    public void AHazardOffersTheVideoAndDecliningEnds()
    {
        // Dragging from x 1 to 0 runs into a hazard. ExitBtn declines the offer, so no ad is
        // shown, Drops is emptied and only ReturnUI stays on.
        string output = Run("click Level3\ndown 1 0\nwait 1.1\nmove 0 0\nwait 1\nclick ExitBtn\n");
        Assert.Contains("play 失败界面", output);
        Assert.DoesNotContain("ShowMyVideoAd", output);
        Assert.Equal(0, Host.Find("Drops").transform.childCount);
        Assert.True(Active("ReturnUI") && !Active("ContinueUI"));
    }

    [Fact]
    public void PauseStopsTimeOnceInAndIdles()
    {
        // While paused, timeScale is 0. Even so, PauseDB's Idle animation has to pass 0.5 s and
        // the player is hidden.
        Run("click Level1\ndown 0 0\nwait 1\nclick PauseBtn\nwait 1\n");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Idle", Host.Find("PauseDB").GetComponent<DragonBones.UnityArmatureComponent>().animation.lastAnimationName);
        Assert.True(Host.Find("PauseDB").GetComponent<DragonBones.UnityArmatureComponent>().animation.currentTime > 0.5);
        Assert.False(Active("Player"));
    }

    [Fact]
    public void ContinueRunsTimeAndReturnGoesHome()
    {
        Run("click Level1\ndown 0 0\nwait 1\nclick PauseBtn\nwait 1\nclick ContinueBtn\ndown 0 0\nwait 1\n");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Y("Player") > 9);
        string output = Run("click PauseBtn\nwait 1\nclick ReturnBtn\nwait 3\n");
        Assert.Contains("[screen] LandscapeLeft", output);
        Assert.Contains("[scene] 游戏入口", output);
    }

    [Fact]
    public void OneVideoContinueARun()
    {
        Run("click Level1\n");
        // The first SetReturn offers ContinueUI. After SetContinueUI(0, false), a second SetReturn
        // shows only ReturnUI. After a reload with the static IsWatchVideo cleared, SetReturn
        // again shows ReturnUI and no ContinueUI.
        HighRisersManager.Instance.SetReturn();
        Assert.True(Active("ContinueUI"));
        WatchVideoContinue.Instance.SetContinueUI(0, false);
        HighRisersManager.Instance.SetReturn();
        Assert.False(Active("ContinueUI"));
        Assert.True(Active("ReturnUI"));
        Run("click Level1\n");
        WatchVideoContinue.IsWatchVideo = false;
        HighRisersManager.Instance.SetReturn();
        Assert.True(Active("ReturnUI") && !Active("ContinueUI"));
    }

    [Fact]
    public void TheNextScreenShowsOnce()
    {
        Run("click Level1\n");
        HighRisersManager.Instance.SetNext();
        Host.Find("NextUI").SetActive(false);
        // A second SetNext after NextUI was hidden by hand must not show it again.
        HighRisersManager.Instance.SetNext();
        Assert.False(Active("NextUI"));
    }

    [Theory]
    [InlineData(1, 75f, 5f, false, 0f)]
    [InlineData(2, 150f, 6f, true, 9f)]
    [InlineData(3, 225f, 7f, true, 7f)]
    public void NextLevelsNumbers(int level, float end, float speed, bool faults, float drop)
    {
        Run("click Level" + level + "\ndown 0 0\nwait 0.5\n");
        Assert.Equal(end, Y("Top"));
        // After 0.5 s of holding, the player's y must equal speed*31/60 to two decimals. For level
        // 1 that is 5*31/60 ≈ 2.58.
        Assert.Equal(speed * 31 / 60, Y("Player"), 2);
        Assert.Equal(faults, Host.Find("Fault(Clone)") != null);
        object player = Host.Find("Player").GetComponent<HighRisersPlayer>();
        // _dropValue is private, so it is read through reflection. Level 1 has no faults and a
        // drop of 0.
        Assert.Equal(drop, typeof(HighRisersPlayer).GetField("_dropValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player));
    }
}
