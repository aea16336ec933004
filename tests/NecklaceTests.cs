// The necklace level: spot the bad gems, make the necklace, assemble the pendant.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class NecklaceTests
{
    /// <summary>
    /// Bad holds, for each of the five rounds, the three GemItem(Clone) indices that are clicked as
    /// bad gems.
    /// </summary>
    private static readonly int[][] Bad = { new[] { 1, 3, 5 }, new[] { 2, 5, 10 }, new[] { 3, 6, 9 }, new[] { 1, 8, 13 }, new[] { 3, 6, 24 } };

    private static string Drag(int piece, float x, float y)
    {
        // Pieces 1 to 3 start at x -6 and pieces 4 to 6 at x 6, with y of 2, 0 and -2 from
        // (piece-1)%3. For example, piece 5 presses at (6, 0).
        return $"down {(piece < 4 ? -6 : 6)} {2 - (piece - 1) % 3 * 2}\nmove {x} {y}\nwait 0.1\nup\nwait 0.5\n";
    }

    [Fact]
    public void SpotGemsRoundsThenMakeNecklace()
    {
        // GemItem(Clone)#2 is clicked first, and it is not among round 1's bad gems. This gives
        // the single good-gem message asserted below.
        string cmds = "wait 5\nclick GemItem(Clone)#2\n";
        // The containers for rounds 1 to 5 must hold 9, 12, 16, 20 and 25 gems.
        int[] sizes = { 9, 12, 16, 20, 25 };
        for (int r = 0; r < 5; r++)
            cmds += $"show Container{r + 1}\n" + string.Concat(Bad[r].Select(b => $"click GemItem(Clone)#{b}\n")) + "wait 2\n";
        string output = Host.Run("分辨宝石", cmds + "wait 6\n");
        for (int r = 0; r < 5; r++) Assert.Contains($"Container{r + 1}: active pos=(0.00, 0.00, 0.00) children={sizes[r]}", output);
        Assert.Single(Regex.Matches(output, "点击到好的珠宝"));
        // Five rounds with three bad clicks each give 15 bad-gem messages.
        Assert.Equal(15, Regex.Matches(output, "点击到坏的珠宝").Count);
        Assert.Contains("完成分辨宝石", output);
        Assert.Contains("[scene] 制作项链", output);
    }

    [Fact]
    public void ThreeDistinctBadGemsARound()
    {
        for (int seed = 1; seed <= 5; seed++)
        {
            // Each of seeds 1 to 5 must give nine gems with exactly three bad ones. Every gem's
            // first child sprite must start with 坏 exactly when IsBadGem is set.
            Host.Run("分辨宝石", "wait 5\n", seed);
            GemCtrl[] gems = GameObject.Find("Container1").GetComponentsInChildren<GemCtrl>();
            Assert.Equal(9, gems.Length);
            Assert.Equal(3, gems.Count(g => g.IsBadGem));
            Assert.All(gems, g => Assert.Equal(g.IsBadGem, g.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite.name.StartsWith("坏")));
        }
    }

    [Fact]
    public void MakeNecklaceThreadsTenPendants()
    {
        // The ten taps come 1.1 s apart, and each has to thread one pendant.
        string output = Host.Run("制作项链", "click 项链粉\nwait 3.5\n" + string.Concat(Enumerable.Repeat("tap 1 2\nwait 1.1\n", 10)) + "wait 5\n");
        Assert.Equal(10, Regex.Matches(output, "按下穿珠机的音效").Count);
        Assert.Contains("穿珠子完成", output);
        Assert.Contains("[scene] 拼吊坠", output);
        Assert.Equal("项链粉", GameData.Instance.Necklace);
        Assert.Equal("吊坠粉", GameData.Instance.GameResultItem);
    }

    [Fact]
    public void MachineIgnoresPressesWhileWorking()
    {
        // The tap before 项链白 is chosen, the second of two quick taps, and the tap 0.5 s later must
        // all be ignored, leaving one press sound. Taps 1.1 s apart each count.
        string output = Host.Run("制作项链", "tap 1 2\nclick 项链白\nwait 3.5\ntap 1 2\ntap 1 2\nwait 0.5\ntap 1 2\n");
        Assert.Single(Regex.Matches(output, "按下穿珠机的音效"));
        output = Host.Run("制作项链", "click 项链白\nwait 3.5\ntap 1 2\nwait 1.1\ntap 1 2\nshow Rope\n");
        Assert.Equal(2, Regex.Matches(output, "按下穿珠机的音效").Count);
        Assert.Contains("sprite=制作项链/绳子白", output);
        Assert.Equal("吊坠白", GameData.Instance.GameResultItem);
    }

    [Fact]
    public void PendantSecondSetAtThirdPieceThenResult()
    {
        // Piece 1 is first dropped at (-4, -3) and must return to (-6, 2). Pendants2 stays
        // inactive after two pieces and turns on once the third is set.
        string output = Host.Run("拼吊坠", "wait 1\n" + Drag(1, -4, -3) + "show Piece1\n" + Drag(1, -1, 2) + Drag(2, 0, 2) + "show Pendants2\n"
            + Drag(3, 1, 2) + "show Pendants2\n" + Drag(4, -1, 0) + Drag(5, 0, 0) + Drag(6, 1, 0) + "wait 2.5\nshow 项链白\nwait 5\n");
        Assert.Contains("Pendants1/Piece1: active pos=(-6.00, 2.00, 0.00)", output);
        Assert.Contains("Pendants2: inactive", output);
        Assert.Contains("Pendants2: active", output);
        Assert.Contains("项链白: active", output);
        Assert.Contains("完成拼吊坠", output);
        Assert.Contains("[scene] 结算", output);
    }
}
