// HighRisers: the manager with its decorations and backgrounds, the building, the player, the level
// select, height text and end screens, the pause menu, the video-continue panel and the hint hand.
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public static class HighRisersScene
{
    public const string Name = "HighRisers";

    public static void Build()
    {
        GameObject canvas = Make.Canvas();

        // Only BJ0 starts active with a sprite. BJ1 to BJ6 start hidden.
        GameObject[] bj = new GameObject[7];
        bj[0] = Make.Go("BJ0");
        Make.Sprite(bj[0]);
        for (int i = 1; i < 7; i++)
        {
            bj[i] = Make.Go("BJ" + i);
            bj[i].SetActive(false);
        }
        Sprite[] bgSprites = { new Sprite { name = "BG1" }, new Sprite { name = "BG2" }, new Sprite { name = "BG3" } };
        Make.Add<HighRisersManager>(Make.Go("HighRisersManager"), "_bj", bj, "_bgSprites", bgSprites);

        GameObject wall = Make.Go("Wall");
        Make.Sprite(wall);
        GameObject fault = Make.Box(Make.Go("Fault"), 1, 1);
        GameObject drop = Make.Box(Make.Go("Drop"), 1, 1);
        GameObject bg = Make.Go("BG");
        // Wall, Fault and Drop are turned into prefabs. Drops and Top are made as children of BG.
        Make.Add<HighRisersBG>(bg, "_wall", Make.Prefab(wall), "_fault", Make.Prefab(fault), "_drop", Make.Prefab(drop),
            "_drops", Make.Go("Drops", bg).transform, "_top", Make.Go("Top", bg).transform);

        GameObject player = Make.Box(Make.Go("Player"), 0.8f, 0.8f);
        player.AddComponent<HighRisersPlayer>();

        GameObject levelUI = Make.Ui("LevelUI", canvas);
        Button[] levelBtns = new Button[3];
        for (int i = 0; i < 3; i++) levelBtns[i] = Make.Button("Level" + (i + 1), levelUI);
        GameObject next = Make.Ui("NextUI", canvas);
        next.SetActive(false);
        GameObject fail = Make.Ui("ReturnUI", canvas);
        fail.SetActive(false);
        // The level buttons Level1 to Level3 are in index order. The height text starts at "0m".
        Make.Add<HighRisersUI>(canvas, "_levelbtns", levelBtns, "_levelUI", levelUI,
            "_highText", Make.Text("HighText", canvas, "0m"), "_nextUI", next, "_returnUI", fail);

        GameObject pause = Make.Ui("Pause", canvas);
        Image mask = Make.Image("Mask", pause);
        mask.gameObject.SetActive(false);
        // The panel starts 1500 units to the left.
        Image panel = Make.Image("Panel", pause, -1500, 0);
        UnityArmatureComponent pauseDB = Make.Armature("PauseDB", pause, 0, 0, "Idle");
        pauseDB.gameObject.SetActive(false);
        // The order of _images is mask first, then panel.
        Make.Add<HighRisersPause>(pause, "_pausebtn", Make.Button("PauseBtn", pause), "_images", new[] { mask, panel },
            "_continuebtn", Make.Button("ContinueBtn", panel.gameObject), "_returnbtn", Make.Button("ReturnBtn", panel.gameObject),
            "_run", player, "_pauseDB", pauseDB);

        GameObject wv = Make.Ui("WatchVideoContinue", canvas);
        GameObject continueUI = Make.Ui("ContinueUI", wv);
        Make.Add<WatchVideoContinue>(wv, "_continueUI", new[] { continueUI },
            "_watchbtn", Make.Button("WatchBtn", continueUI), "_exitbtn", Make.Button("ExitBtn", continueUI));
        // ContinueUI is hidden only after the component has been added, so it stays active while
        // the component is added.
        continueUI.SetActive(false);

        GameObject hand = Make.Go("PromptingHand");
        UnityArmatureComponent handDB = Make.Armature("HandDB", hand, 0, 0, "Tips");
        // The hint armature starts hidden.
        handDB.gameObject.SetActive(false);
        Make.Add<PromptingHand1>(hand, "_handDB", handDB);
    }
}
