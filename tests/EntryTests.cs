// 游戏入口 through the host: its eight jobs, then the rules they rest on.
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each case runs the 游戏入口 scene with a script, and its expected text lists '|'-separated pieces
/// that all have to appear in the output.
/// </summary>
public class EntryTests
{
    /// <summary>
    /// Skip waits half a second, then presses btnSkip. Most cases start with it, so they begin from
    /// the start canvas.
    /// </summary>
    const string Skip = "wait 0.5\nclick btnSkip\n";

    /// <summary>
    /// In the settings case, SetPanel sits at y 0 while open and at y 1300 after it is closed. In
    /// the language case, togENG switches the image paths to Language/English.
    /// </summary>
    [Theory]
    [InlineData("wait 6\nshow StartCanvas", "play 入口3|StartCanvas: active")]
    [InlineData(Skip + "show StartCanvas", "stop 入口_大家好|StartCanvas: active")]
    [InlineData(Skip + "click btnSet\nwait 0.6\nshow SetPanel\nclick btnSetClose\nwait 0.6\nshow SetPanel", "SetPanel: active pos=(0.00, 0.00|SetPanel: inactive pos=(0.00, 1300.00")]
    [InlineData(Skip + "click togENG\nwait 0.5\nshow btnSkip\nclick btnSkip\nshow 开始游戏", "image=Language/English/跳过|image=Language/English/开始游戏")]
    [InlineData(Skip + "click 关于我们\nclick 隐私协议\nshow Scroll\nclick btnCloseXieYi\nshow Scroll", "[browser] http://studio.example/|Scroll: active|Scroll: inactive")]
    [InlineData(Skip + "click btnMore\nwait 0.6\nshow UI_More\nshow MiniGame", "UI_More: active pos=(0.00, -450.00|MiniGame: active pos=(-460.00")]
    [InlineData(Skip + "click HighRisers\nwait 2.5", "[scene] SceneLoading|[scene] HighRisers")]
    [InlineData(Skip + "click SendEmail\nclick SendQQ\nclick LikeUs\nclick GoToApp", "SendEmail(\"support@studio.example\")|SendQQMsg(\"10000000\")|RateMe(\"\")|RateUs(\"\", \"com.example.puzzlegarden\")")]
    [InlineData(Skip + "key Escape\nshow GameIcon\nclick btnGo\nclick btnExit", "GameIcon: active|image=Sprite/Icon_|RateUs(\"\", \"com.example.|[app] quit")]
    public void EachJobPrintsItsResult(string commands, string expected)
    {
        // Any logged "[exception]" fails the case even when every expected piece is present.
        string output = Host.Run("游戏入口", commands);
        Assert.DoesNotContain("[exception]", output);
        foreach (string line in expected.Split('|')) Assert.Contains(line, output);
    }

    [Fact]
    public void MessageCenterAddsRemovesAndDispatches()
    {
        int calls = 0;
        // The handler adds the message's first value. The 2 is dispatched before removal and
        // counts; the 5 comes after removal and must not. "Nobody" has no listener and must not
        // throw, so the total stays at 2.
        MessageCenter.DelMessageDelivery handler = m => calls += (int)m.Value[0];
        MessageCenter.AddMsgListener("EntryTest", handler);
        MessageCenter.DispatchMessage("EntryTest", new MessageEntity("k", 2));
        MessageCenter.RemoveMsgListener("EntryTest", handler);
        MessageCenter.DispatchMessage("EntryTest", new MessageEntity("k", 5));
        MessageCenter.DispatchMessage("Nobody");
        Assert.Equal(2, calls);
    }

    [Fact]
    public void TogglesShowTheKeptStateAfterAReload()
    {
        // The first run turns off BGM and voice and switches the language. The toggles read
        // afterwards must show that kept state while togEffect stays on.
        Host.Run("游戏入口", Skip + "click btnSet\nclick togBGM\nclick togVoice\nclick togENG\nwait 1\nclick btnSkip");
        Assert.False(Host.Find("togBGM").GetComponent<Toggle>().isOn);
        Assert.False(Host.Find("togVoice").GetComponent<Toggle>().isOn);
        Assert.True(Host.Find("togEffect").GetComponent<Toggle>().isOn);
        Assert.True(Singleton<AudioManager>.Instance.IsMuteBGM() && Singleton<AudioManager>.Instance.IsMuteVoice());
        // These runs lean on the PlayerPrefs kept by the run above, so their order matters.
        // Clicking togBGM again before starting must not bring BGM_1, while starting untouched
        // must loop it.
        Assert.DoesNotContain("BGM_1", Host.Run("游戏入口", Skip + "click btnSet\nclick togBGM\nclick 开始游戏\nwait 3"));
        Assert.Contains("loop BGM_1", Host.Run("游戏入口", Skip + "click 开始游戏\nwait 3"));
    }

    [Fact]
    public void TheExitDialogDoesNotOpenOnSceneLoading()
    {
        string output = Host.Run("游戏入口", Skip + "click 开始游戏\nkey Escape\nshow ExitUI\nwait 2.5\nkey Escape\nshow ExitUI");
        // Straight after SceneLoading is printed, Escape must leave ExitUI inactive. After 2.5 s
        // the next scene does open it. The "\r" is removed so the "\n" in the expected text
        // matches.
        Assert.Contains("[scene] SceneLoading\nUI_ExitGame/ExitUI: inactive", output.Replace("\r", ""));
        Assert.Contains("UI_ExitGame/ExitUI: active", output);
    }
}
