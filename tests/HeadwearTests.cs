// The headwear: one stroke, cut the gems, smear the diamonds, and the rules they rest on.
using System.IO;
using UnityEngine;
using Xunit;

public class HeadwearTests
{
    /// <summary>
    /// These are x,y offsets from a level's dx, five points in all, so Stroke can drag through at
    /// most five gems.
    /// </summary>
    private static readonly float[] Path = { -1, -1, 1, -1, 3, -1, 3, 1, 1, 1 };
    /// <summary>
    /// Rub presses at (6, -3), then drags along y -2.3 through x -2.75, -1.75 and -0.75 with short
    /// pauses, and releases.
    /// </summary>
    private const string Rub = "down 6 -3\nmove -2.75 -2.3\nwait 0.1\nmove -1.75 -2.3\nwait 0.1\nmove -0.75 -2.3\nwait 0.1\nup\nwait 1.5\n";

    /// <summary>
    /// Splitting yields one more piece than there are matches. For example, "aXbX".Split("X") gives
    /// 3 pieces, so the count is 2.
    /// </summary>
    private static int Count(string s, string part) { return s.Split(part).Length - 1; }

    /// <summary>Presses on the first grid of the level at dx and drags through its gems.</summary>
    private static string Stroke(float dx, int gems)
    {
        // The press lands 3 units left of the first path point. For dx 23.4 and 4 gems it presses
        // at (20.4, -1), then moves to 22.4 -1, 24.4 -1, 26.4 -1 and 26.4 1.
        string s = "down " + (dx - 3) + " -1\n";
        for (int i = 0; i < gems; i++) s += "move " + (dx + Path[2 * i]) + " " + Path[2 * i + 1] + "\n";
        return s + "up\nwait 7\n";
    }

    private static string Place(int x) { return "down " + x + " -3.5\nmove " + x + " 1.5\nwait 0.1\nup\nwait 1\n"; }

    [Fact]
    public void OneStrokeRunsThreeLevelsThenMakesTheHeadwear()
    {
        // The three levels sit 23.4 apart on x, and their strokes pass 3, 4 and 5 gems. That is
        // why exactly three success messages are expected.
        string o = Host.Run("一笔画", "wait 3.5\n" + Stroke(0, 3) + Stroke(23.4f, 4) + Stroke(46.8f, 5) + "wait 2");
        Assert.Equal(3, Count(o, "一笔画成功"));
        Assert.Contains("完成一笔画线关卡", o);
        Assert.Contains("[scene] 制作头饰", o);
    }

    [Fact]
    public void CuttingCrushesEachGemThenSmears()
    {
        string o = Host.Run("制作头饰", "down 5 -3\nmove 0 0.5\nwait 28\nup\nwait 5");
        Assert.Equal(12, Count(o, "宝石碎开音效"));
        Assert.Contains("完成切割宝石", o);
        Assert.Contains("[scene] 涂抹钻石", o);
    }

    [Fact]
    public void SmearingFitsEveryGemThenShowsTheResult()
    {
        string o = Host.Run("涂抹钻石", "wait 1\n" + Rub + Place(-2) + Place(0) + Place(2) + "wait 5");
        Assert.Contains("完成橡皮擦功能", o);
        Assert.Contains("完成拼头饰", o);
        Assert.Contains("[scene] 结算", o);
        Assert.Equal("展示头饰", SingletonNormal<GameData>.Instance.GameResultItem);
    }

    [Fact]
    public void StrokeSkipsFarGridsAndDraggingBackUndoesTheLastLink()
    {
        // The script presses at -3, then moves to 1, which is two grids away and ignored. The move
        // to -1 links, the move to 1 links again, and the move back to -1 undoes that last link.
        // This gives two new-object messages, and Grid2 returns to white.
        string o = Host.Run("一笔画", "wait 3.5\ndown -3 -1\nmove 1 -1\nmove -1 -1\nmove 1 -1\nmove -1 -1");
        Assert.Equal(2, Count(o, "拖拽到新物体上"));
        Assert.Contains("往回拖", o);
        Assert.Equal(Color.white, Host.Find("Level1/Grid2").GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(Color.white, Host.Find("Level1/Grid1").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ADiagonalLinkLiesAlongItsTwoGems()
    {
        Host.Run("一笔画", "wait 3.5");
        // Grid1 is moved so that the link from the grid at (-3, -1) rises 1.3 over a run of 2.
        // atan(0.65) is about 33°, which is checked to 0 decimals.
        Host.Find("Level1/Grid1").transform.position = new Vector3(-1, 0.3f, 0);
        Host.Feed(new StringReader("down -3 -1\nmove -1 -0.3"));
        Assert.Equal(33f, Host.Find("Line(Clone)").transform.eulerAngles.z, 0);
    }

    [Fact]
    public void CrushPausesWhileTheLaserIsOff()
    {
        // Pulling the laser away after 3 s leaves exactly one crush sound. The camera must read
        // 4.3 to two decimals.
        string o = Host.Run("制作头饰", "down 5 -3\nmove 0 0.5\nwait 3\nmove 3 -3\nwait 5");
        Assert.Equal(1, Count(o, "宝石碎开音效"));
        Assert.Equal(4.3f, Camera.main.orthographicSize, 2);
    }

    [Fact]
    public void GemsShowInOrder()
    {
        // Only the first gem is placed, so Gem2 has to be showing, Gem3 still hidden, and the
        // headwear not yet complete.
        string o = Host.Run("涂抹钻石", "wait 1\n" + Rub + Place(-2));
        Assert.True(Host.Find("Gem2").activeSelf);
        Assert.False(Host.Find("Gem3").activeSelf);
        Assert.DoesNotContain("完成拼头饰", o);
    }
}
