// Issue 10: escort the gem and make the watch through the host, then the rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WatchTests
{
    /// <summary>
    /// Each comma becomes a 1.5 s wait, so "tap 6 -2,tap 12 -2" taps twice, 1.5 s apart.
    /// </summary>
    static string Escort(string taps) { return Host.Run("护送宝石", "wait 0.5\n" + taps.Replace(",", "\nwait 1.5\n") + "\n"); }
    static string Pos(string name) { return Host.Find(name).transform.position.ToString(); }
    /// <summary>
    /// Each "from,to" becomes a press, a move and a release. For example, "-7 3,0 2" gives "down -7
    /// 3", "move 0 2", "up", "wait 0.5".
    /// </summary>
    static string Drags(params string[] ds) { return string.Concat(ds.Select(d => "down " + d.Replace(",", "\nmove ") + "\nup\nwait 0.5\n")); }
    static bool Active(string name) { return Host.Find(name).activeInHierarchy; }

    [Fact]
    public void TheGemIsEscortedAndTheWatchIsNext()
    {
        // The script taps at x 3, 6, 12, 15 and 18, and the player falls in the water at least
        // once along the way.
        string output = Escort("tap 3 -2\nwait 2,tap 6 -2,tap 12 -2,tap 15 -2,tap 18 -2\nwait 6");
        Assert.Contains("落水音效", output);
        Assert.Contains("完成护送宝石", output);
        Assert.Contains("[scene] 制作手表", output);
    }

    [Fact]
    public void TheWatchIsMadeAndTheResultIsNext()
    {
        string output = Host.Run("制作手表", "wait 0.6\n" + Drags("-7 3,0 2", "-7 1,2 0", "-7 -1,0 -2", "-7 -3,-2 0", "7 2,0 0.6",
            "7 0,0.6 0", "7 -3,0 -0.9\nwait 2.1") + "wait 2\n" + Drags("-7 2,-1 0.5", "-7 0,0 -1", "-7 -2,1 0.5") + "wait 8");
        Assert.Contains("[speaker] play 荧光枪", output);
        Assert.Contains("[speaker] play 装上齿轮", output);
        Assert.Contains("完成制作手表", output);
        Assert.Contains("[scene] 结算", output);
        Assert.Equal("展示手表", SingletonNormal<GameData>.Instance.GameResultItem);
    }

    [Fact]
    public void AJumpGoesOnlyRightAndAtMost8Units()
    {
        // The tap at 8.5 is too far and the tap at 3 lies behind the player, so only the tap at 6
        // jumps. A single sound splits the output into 2 pieces.
        string output = Escort("tap 8.5 -2,tap 6 -2,tap 3 -2");
        Assert.Equal(2, output.Split("点击跳跃音效").Length);
        Assert.Equal("(6.00, -0.50, 0.00)", Pos("Player"));
    }

    [Fact]
    public void APedalDropsThePlayerAndPutsItBackOnceDry()
    {
        // The block at 3 drops the player, shown with Fall at x 3, and once dry the player is back
        // at x 0 with Idle. The fall sound plays twice, and the player ends at x 6.
        string output = Escort("tap 3 -2\nwait 1.5\nshow Player\ntap 6 -2\nwait 2\nshow Player,tap 6 -2,tap 9 -2\nwait 3");
        Assert.Contains("Player: active pos=(3.00, -0.50, 0.00) armature=Fall", output);
        Assert.Contains("Player: active pos=(0.00, -0.50, 0.00) armature=Idle", output);
        Assert.Equal(2, output.Split("[speaker] play 掉水里").Length - 1);
        Assert.Equal("(6.00, -0.50, 0.00)", Pos("Player"));
    }

    [Fact]
    public void ASecondFallInARowGoesBackToAGoodBlock()
    {
        Escort("");
        // Block2 is turned into a pedal with a Step animation. Two falls in a row must send the
        // player back to (0, -0.5).
        GameObject block = Host.Find("Block2");
        block.tag = "Pedal";
        block.AddComponent<DragonBones.UnityArmatureComponent>().animationNames.Add("Step");
        Host.Feed(new StringReader("tap 3 -2\nwait 3\ntap 6 -2\nwait 3"));
        Assert.Equal("(0.00, -0.50, 0.00)", Pos("Player"));
    }

    [Fact]
    public void APlaceShowsWhileItsNumberIsHeld()
    {
        // While the press at (-7, 3) is held, Place12's renderer must be enabled.
        Host.Run("制作手表", "wait 0.6\ndown -7 3");
        Assert.True(Host.Find("Place12").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void WatchMgrCountsTheFinishedParts()
    {
        Host.Run("制作手表", "wait 0.1");
        // After 3, 4, 6 and 7 FinishOne messages in total, ZhiZhen and NoctilucentGun must show as
        // listed.
        int[] counts = { 3, 1, 2, 1 };
        bool[][] shown = { new[] { false, false }, new[] { true, false }, new[] { true, true }, new[] { true, true } };
        for (int i = 0; i < 4; i++)
        {
            for (int n = 0; n < counts[i]; n++) MessageCenter.DispatchMessage("FinishOne");
            Assert.Equal(shown[i], new[] { Active("ZhiZhen"), Active("NoctilucentGun") });
        }
        // 130 frames pass so that Back replaces Front. Two more messages must not show GaiZi yet,
        // while a third, plus 130 frames, brings up Display and the watch result.
        for (int f = 0; f < 130; f++) Engine.Frame();
        Assert.True(Active("Back"));
        Assert.False(Active("Front"));
        for (int n = 0; n < 2; n++) MessageCenter.DispatchMessage("FinishOne");
        Assert.False(Active("GaiZi"));
        MessageCenter.DispatchMessage("FinishOne");
        for (int f = 0; f < 130; f++) Engine.Frame();
        Assert.True(Active("Display"));
        Assert.Equal("展示手表", SingletonNormal<GameData>.Instance.GameResultItem);
    }
}
