// DodgeGame through the host: its five jobs, then the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact plays a newline-separated command script on the DodgeGame scene through Host.Run, then
/// checks the printed output and the objects the script left behind.
/// </summary>
public class DodgeGameTests
{
    // Level 1 survived beside the balls, levels 2 and 3 between the chargers' rows.
    const string Win1 = "wait 0.5\nclick LevelBtn1\ndown 0 -3\nmove 7 -3\nup\nwait 23.5\n";
    /// <summary>
    /// Win23 begins with a NextBtn click, so it only works after a won level has shown NextUI. It
    /// drags the player to y 1.5 instead of the -3 that Win1 uses.
    /// </summary>
    const string Win23 = "click NextBtn\ndown 0 -3\nmove 7 1.5\nup\nwait 23.5\n";
    /// <summary>
    /// Chaining Win1, Win23 twice and one more Next click leaves level 4 loaded, so To4 is the
    /// shared prefix for the level-4 facts.
    /// </summary>
    const string To4 = Win1 + Win23 + Win23 + "click NextBtn\n";

    static string Run(string commands) { return Host.Run("DodgeGame", commands); }
    static bool Active(string name) { return Host.Find(name).activeInHierarchy; }
    static string AgainSprite() { return Host.Find("AgainImg").GetComponent<Image>().sprite.name; }

    [Fact]
    public void TheListStartsALevel()
    {
        // LevelBtn2 is clicked before level 1 is won, so it has to print "play error" and load
        // nothing. LevelBtn1 then has to load Level1(Clone) and hide the list.
        string output = Run("wait 0.5\nclick LevelBtn2\nclick LevelBtn1\n");
        Assert.Contains("play error", output);
        Assert.NotNull(GameObject.Find("Level1(Clone)"));
        Assert.False(Active("LevelList"));
    }

    [Fact]
    public void Level1SurvivedIsWonAndNextOpensLevel2()
    {
        string output = Run(Win1 + "click NextBtn\n");
        Assert.Contains("play explode", output);
        Assert.Contains("play win", output);
        Assert.NotNull(GameObject.Find("Level2(Clone)"));
    }

    [Fact]
    public void Levels2And3AreSurvived()
    {
        string output = Run(Win1 + Win23 + Win23);
        Assert.Contains("play move", output);
        Assert.NotNull(GameObject.Find("Level3(Clone)"));
        Assert.True(Active("NextUI"));
    }

    [Fact]
    public void Level4IsWonByShootingEachWave()
    {
        // The six taps cover a three-by-two grid: x of -6, 0 and 6, on rows y 3 and y -1.
        string taps = string.Concat(new[] { "-6 3", "0 3", "6 3", "-6 -1", "0 -1", "6 -1" }.Select(p => "tap " + p + "\n"));
        string commands = To4 + "wait 3\n" + taps;
        // After the first wave's taps at 3 s, five more sets follow 4.8 s apart, six sets in all.
        // The final wait of 5 leaves time for NextUI to appear.
        for (int i = 0; i < 5; i++) commands += "wait 4.8\n" + taps;
        Run(commands + "wait 5\n");
        Assert.True(Active("NextUI"));
        Assert.False(Active("AgainUI"));
    }

    [Fact]
    public void LosingShowsAgainWhichRestartsTheLevel()
    {
        // Dragging to x -4.5 puts the player where it is hit within 4 s. The show command prints
        // AgainUI's state before AgainBtn is clicked.
        string output = Run("wait 0.5\nclick LevelBtn1\ndown 0 -3\nmove -4.5 -3\nup\nwait 4\nshow AgainUI\nclick AgainBtn\nwait 0.5\n");
        Assert.Contains("AgainUI: active", output);
        Assert.False(Active("AgainUI"));
        Assert.Equal(1f, Time.timeScale);
        // Again has to restore timeScale to 1 and put the player back at its start of (0, -3, 0).
        Assert.Equal(new Vector3(0, -3, 0), Host.Find("Level1(Clone)/Player").transform.position);
    }

    [Fact]
    public void ALevelOpensOnlyOnceThePreviousIsWon()
    {
        Run(Win1);
        // The buttons' onClick is invoked directly here. With only level 1 won, level 3 must stay
        // locked while level 2 opens.
        Host.Find("LevelBtn3").GetComponent<Button>().onClick.Invoke();
        Assert.Null(GameObject.Find("Level3(Clone)"));
        Host.Find("LevelBtn2").GetComponent<Button>().onClick.Invoke();
        Assert.NotNull(GameObject.Find("Level2(Clone)"));
    }

    [Fact]
    public void AHitLosesWithItsCode()
    {
        Run(Win1 + "click NextBtn\nwait 7\n");
        // Standing still for 7 s in level 2 gets the player hit. The Again sprite name carries the
        // code, 2 here, and time stays frozen at 0.
        Assert.Equal("Again2", AgainSprite());
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void AShotEnemyDoesNotFightBack()
    {
        Run(To4 + "wait 3\ntap -6 3\ntap 0 3\ntap 6 3\nwait 3.5\n");
        // After the three top-row taps, only one child may remain under Enemys, and the loss that
        // follows shows sprite Again3.
        Assert.Equal(1, Host.Find("Level4(Clone)/Enemys").transform.childCount);
        Assert.Equal("Again3", AgainSprite());
    }

    [Fact]
    public void VictoryWithOneEnemyLeftOpensTheWonPanel()
    {
        Run("wait 0.5\nclick LevelBtn1\nwait 0.5\n");
        GameObject level = GameObject.Find("Level1(Clone)");
        // Object.Destroy takes effect at the end of a frame, so Engine.Frame() must run before
        // Victory() or the destroyed enemy would still be counted.
        Object.Destroy(level.transform.Find("Enemys").GetChild(0).gameObject);
        Engine.Frame();
        level.GetComponent<DodgeGameLevel>().Victory();
        // The 150 frames leave time for the delayed NextUI to come up.
        for (int i = 0; i < 150; i++) Engine.Frame();
        Assert.True(Active("NextUI"));
    }
}
