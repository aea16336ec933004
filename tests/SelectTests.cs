// Issue 5: from the start button through the loading screen to the level select and its level, and
// four visits that cover the four levels once each before a new shuffle.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SelectTests
{
    /// <summary>
    /// Start skips the intro and presses 开始游戏, which leads through SceneLoading to 关卡选择.
    /// </summary>
    private const string Start = "wait 0.1\nclick btnSkip\nclick 开始游戏\n";
    /// <summary>
    /// Group 1 captures the loaded level's scene name.
    /// </summary>
    private const string Levels = @"\[scene\] (黄金矿工|分辨宝石|一笔画|护送宝石)";
    /// <summary>
    /// Scenes and CurLevels are paired by index, so the scene that was loaded picks the CurLevel
    /// expected.
    /// </summary>
    private static readonly string[] Scenes = { "黄金矿工", "分辨宝石", "一笔画", "护送宝石" };
    private static readonly string[] CurLevels = { "制作戒指", "制作项链", "制作头饰", "制作手表" };

    [Fact]
    public void StartButtonLoadsTheLevelSelectWhichGreetsAndLoadsALevel()
    {
        string output = Host.Run("游戏入口", Start + "wait 1\nshow Loading\nwait 11").Replace("\r", "");
        Assert.Contains("[scene] SceneLoading\nCanvas/SceneLoadingCtrl/Loading: active", output);
        Assert.Contains("armature=Jump\n[scene] 关卡选择", output);
        Assert.Contains("你好问候语\n[speaker] play 你好", output);
        Assert.Contains("关卡确定的音效\n[speaker] play 闪亮4", output);
        string scene = Regex.Match(output, Levels).Groups[1].Value;
        GameData data = SingletonNormal<GameData>.Instance;
        Assert.Equal(CurLevels[Array.IndexOf(Scenes, scene)], data.CurLevel);
        // CurRole must be the entry of LevelSelectScene.Roles at CurRoleIndex.
        Assert.Equal(LevelSelectScene.Roles[data.CurRoleIndex], data.CurRole);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void FourVisitsCoverTheFourLevelsThenReshuffle(int seed)
    {
        // Each back step pauses, returns to 关卡选择 and waits for the next level to load.
        string back = "click btnPause\nclick btnReturn\nwait 12\n";
        string output = Host.Run("游戏入口", Start + "wait 12\n" + back + back + back + back, seed);
        string[] loaded = Regex.Matches(output, Levels).Select(m => m.Groups[1].Value).ToArray();
        // Five loads happen. The first four must be the four scenes in some order, and the fifth
        // comes from a new shuffle.
        Assert.Equal(5, loaded.Length);
        Assert.Equal(Scenes.OrderBy(s => s), loaded.Take(4).OrderBy(s => s));
        // The output must contain two runs of four lines, each holding a single digit from 0 to 3.
        Assert.Equal(2, Regex.Matches(output, @"\n[0-3]\n[0-3]\n[0-3]\n[0-3]\n").Count);
    }
}
