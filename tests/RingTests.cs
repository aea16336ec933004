// The ring level through the host: its four jobs, then the rules they rest on.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RingTests
{
    // The tool over the four marks of 制作戒指, then of 雕刻戒指.
    const string Sew = "down 5 -2;move 1.5 0;wait 0.1;move 0 1.5;wait 0.1;move -1.5 0;wait 0.1;move 0 -1.5;wait 0.1;up;wait 2.2;";
    /// <summary>
    /// Sew and Carve use ';' as the separator, and Run turns each one into a newline.
    /// </summary>
    const string Carve = "down 7 -2.2;move 2 -2;wait 0.1;move 1 -1;wait 0.1;move 0 -2;wait 0.1;move 1 -3;wait 0.1;up;wait 6";

    /// <summary>
    /// The seed is 1, and the optional callback is passed on unchanged.
    /// </summary>
    static string Run(string scene, string cmds, System.Action before = null) { return Host.Run(scene, cmds.Replace(';', '\n'), 1, before); }

    [Fact]
    public void GoldDiggerCatchesOpensFiresAndEndsOnce()
    {
        // Small gold at 30 degrees, the box at 55, the big stone at -30 hit by a rocket; a rocket on nothing.
        string output = Run("黄金矿工", "wait 0.28;tap 0 0;wait 4;show txtGold;tap 0 0;wait 6.1;show txtRocket;wait 0.83;tap 0 0;wait 1;" +
            "click btnRocket;wait 1;show txtRocket;show StoneBig;wait 1;click btnRocket;show txtRocket;wait 16;show txtTime;wait 9");
        // The caught small gold sets txtGold to "1". The rocket on the big stone drops txtRocket
        // from 11 to 10 with the explosion sound. The rocket fired at nothing leaves it at 10,
        // StoneBig is gone, and time-up is printed once with fixedDeltaTime back at 0.02.
        Assert.Matches("txtGold.*\"1\"", output);
        Assert.Matches("txtRocket.*\"11\"(.|\n)*火箭爆炸音效(.|\n)*txtRocket.*\"10\"(.|\n)*txtRocket.*\"10\"", output);
        Assert.Contains("[host] no object StoneBig", output);
        Assert.Single(Regex.Matches(output, "黄金矿工时间到"));
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.Contains("text=\"0\"", output);
        Assert.Contains("[scene] SceneLoading\n[scene] 制作戒指", output);
    }

    [Fact]
    public void HookTurnsBackAt70AndAWallSendsItUpEmpty()
    {
        // Replacing "0.00, 0.00, " with "z=" turns the rotation's third value into a z= field. The
        // hook must reach 68 or 69, play the swing sound, then swing back to between 64 and 68.
        Assert.Matches("z=6[89](.|\n)*钩子摆动音效(.|\n)*z=6[4-8]", Run("黄金矿工", "wait 0.69;show 爪子;wait 0.05;show 爪子").Replace("0.00, 0.00, ", "z="));
        // A tap at 0.13 s sends the hook into a wall. Nothing is caught, both sounds stop, and the
        // claw ends near y 3.
        string output = Run("黄金矿工", "wait 0.13;tap 0 0;wait 3");
        Assert.DoesNotContain("夹到", output);
        Assert.Contains("停止钩子下落音效\n停止拉回东西音效", output);
        Assert.Equal(3f, Host.Find("爪子").transform.position.y, 0.1f);
    }

    [Fact]
    public void MakeRingSewsThenPoursOrSendsThePotHome()
    {
        // The first drag, to (-3, 2), misses, so GoldBottom goes back to (-5, -2). The second, to
        // (0, 0), pours the gold.
        string output = Run("制作戒指", Sew + "show DropWater;down -5 -2;move -3 2;up;wait 0.5;show GoldBottom;down -5 -2;move 0 0;wait 0.1;up;wait 8");
        Assert.Contains("倒黄金水提示音\n[speaker] play 倒金水\nDropWater: active", output);
        Assert.Contains("GoldBottom: active pos=(-5.00, -2.00", output);
        Assert.Contains("完成倒黄金水", output);
        Assert.Contains("[scene] 雕刻戒指", output);
    }

    [Fact]
    public void HandlerColliderCountsEachMarkOnce()
    {
        // The third move returns to (1.5, 0), a mark already counted, so stainCount stays at 2 and
        // RingOutline's alpha stays at 0.
        Run("制作戒指", "down 5 -2;move 1.5 0;wait 0.1;move 0 1.5;wait 0.1;move 1.5 0;wait 0.1;up;wait 2");
        Assert.Equal(2, Host.Find("LazerGun").GetComponent<HandlerCollider>().stainCount);
        Assert.Equal(0f, Host.Find("RingOutline").GetComponent<SpriteRenderer>().material.color.a);
    }

    [Fact]
    public void CarveRingShowsTheRolePatternAndEnds()
    {
        // CurRole is set to 小兔 before the scene, so the role button's image must be 图案小兔.
        string output = Run("雕刻戒指", "wait 0.5;click btnRole;show btnRole;" + Carve,
            () => GameData.Instance.CurRole = "小兔");
        Assert.Contains("image=雕刻戒指图案/图案小兔", output);
        Assert.Equal("展示戒指", GameData.Instance.GameResultItem);
        Assert.Contains("[scene] 结算", output);
    }

    [Fact]
    public void PauseStopsTimeContinueReplayAndReturn()
    {
        string output = Run("黄金矿工", "wait 2;click btnPause;show txtTime;wait 3;show txtTime;click btnContinue;wait 1;show txtTime;" +
            "click btnPause;click btnReplay;wait 1;click btnPause;click btnReturn;wait 4");
        // t holds the printed numeric texts in order. The clock is equal across 3 s of pause and
        // differs after Continue. Replay loads 黄金矿工 a second time, and Return goes to 关卡选择.
        MatchCollection t = Regex.Matches(output, "text=\"\\d+");
        Assert.Equal(t[0].Value, t[1].Value);
        Assert.NotEqual(t[1].Value, t[2].Value);
        Assert.Equal(2, Regex.Matches(output, "\\[scene\\] 黄金矿工").Count);
        Assert.Contains("[scene] 关卡选择", output);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void AClosingEffectLoadedAgainGivesWayToTheKeptOne()
    {
        // A second GameOverEffect is made, and after one frame only the kept one may remain.
        Run("制作戒指", "wait 0.1");
        Make.ClosingEffect();
        Engine.Frame();
        Assert.Single(Object.FindObjectsOfType<GameOverEffect>());
    }
}
