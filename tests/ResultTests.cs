// Issue 7: the result screen for each level, the first finish against a later one, skip, and the
// ad's 60 s gate.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact runs the 结算 scene after filling GameData the way a finished level would.
/// </summary>
public class ResultTests
{
    /// <summary>结算 as a level's last scene leaves it: GameData set.</summary>
    private static string Result(string level, string commands, int playTimes = 0)
    {
        // Seed 1 and a setup callback go to Host.Run. The callback sets the level, role index 2,
        // the result item and PlayTimes.
        return Host.Run("结算", commands, 1, () =>
        {
            GameData data = SingletonNormal<GameData>.Instance;
            data.CurLevel = level;
            data.CurRoleIndex = 2;
            data.GameResultItem = "展示戒指";
            // PlayTimes defaults to 0, which is the first-finish case.
            PlayerPrefs.SetInt("PlayTimes", playTimes);
        });
    }

    [Theory]
    [InlineData("制作戒指", "戒指", "戒指做好啦")]
    [InlineData("制作项链", "黄金", "项链做好啦")]
    [InlineData("制作头饰", "钻石", "头饰做好啦")]
    [InlineData("制作手表", "手表", "手表做好啦")]
    public void CheersThenPlaysTheLevelsEndingAndLeaves(string level, string voice, string title)
    {
        string output = Result(level, "wait 1.5\nshow 小鹿(Clone)\nshow ResultItem(Clone)\nwait 4\nshow Title\nwait 5");
        Assert.Contains("[speaker] play 闪亮5", output);
        Assert.Contains("小鹿(Clone): active pos=(-5.00, -2.00, 0.00) armature=HappyFinish2", output);
        // Any one of the three cheers is accepted, since the host may pick any of them.
        Assert.Matches(@"\[speaker\] play (哈哈大笑|谢谢你|太棒了)", output);
        Assert.Contains("ResultItem(Clone): active pos=(3.00, 1.00, 0.00) scale=(0.00, 0.00, 0.00) sprite=结算/展示戒指", output);
        // LoadMyNativeAd has to come before ShowMyNativeAd, with any lines between them. The "\r"
        // is removed so the "\n" matches.
        Assert.Matches(@"LoadMyNativeAd\(\)\n(.*\n)*\[activity\] ShowMyNativeAd\(\)", output.Replace("\r", ""));
        Assert.Contains("text=\"" + title + "\"", output);
        Assert.Contains("[speaker] play " + voice + "1", output);
        Assert.Contains("[speaker] play " + voice + "2", output);
        Assert.Contains("[scene] HighRisers", output);
    }

    [Fact]
    public void FirstFinishGoesToHighRisersLaterOnesToLevelSelect()
    {
        // A first finish raises PlayTimes from 0 to 1 and goes to HighRisers. A run started with 1
        // goes to 关卡选择 instead.
        Assert.Contains("[scene] HighRisers", Result("制作手表", "wait 10"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayTimes"));
        string later = Result("制作手表", "wait 10", 1);
        Assert.Contains("[scene] 关卡选择", later);
        Assert.DoesNotContain("HighRisers", later);
    }

    [Fact]
    public void SkipLeavesAtOnceAndStopsTheVoices()
    {
        string output = Result("制作戒指", "wait 4.5\nclick btnSkip\nwait 3");
        // Skip must stop 戒指1 just before SceneLoading, so 戒指2 never plays.
        Assert.Contains("[speaker] stop 戒指1\n[scene] SceneLoading", output.Replace("\r", ""));
        Assert.DoesNotContain("play 戒指2", output);
        Assert.Contains("[scene] HighRisers", output);
    }

    [Fact]
    public void TheAdShowsAtMostOnceAMinute()
    {
        Result("制作戒指", "wait 5");
        UI_ShowAd ad = Singleton<UI_ShowAd>.Instance;
        StringWriter output = new StringWriter();
        // Output is captured in a StringWriter while LoadNShow is called twice, then handed back
        // to Console.Out.
        Engine.Out = output;
        ad.LoadNShow();
        Engine.Frame();
        // Inside the minute the first call only loads. Moving lastTimeInterval 61 s back lets the
        // second call also show, giving the exact text below.
        Make.Set(ad, "lastTimeInterval", DateTime.Now.AddSeconds(-61));
        ad.LoadNShow();
        Engine.Frame();
        Engine.Out = Console.Out;
        Assert.Equal("[activity] LoadMyNativeAd()\n[activity] LoadMyNativeAd()\n这里弹出广告\n弹插屏\n[activity] ShowMyNativeAd()\n", output.ToString().Replace("\r", ""));
    }
}
