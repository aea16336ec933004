// DodgeGame: the level list, the lost and won panels and the four levels with their prefabs.
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Found by Host through Name and Build.
/// </summary>
public static class DodgeGameScene
{
    public const string Name = "DodgeGame";

    public static void Build()
    {
        GameObject canvas = Make.Canvas();
        GameObject list = Make.Ui("LevelList", canvas);
        list.AddComponent<ScrollRect>().content = Make.Ui("Content", list).GetComponent<RectTransform>();
        list.AddComponent<DodgeGameScrollRect>();
        Button[] buttons = new Button[4];
        // At this point Content is the list's only child, so child 0 is Content and the buttons
        // are placed under it.
        for (int i = 0; i < 4; i++) buttons[i] = Make.Button("LevelBtn" + (i + 1), list.transform.GetChild(0).gameObject);

        GameObject again = Make.Ui("AgainUI", canvas);
        Image againImg = Make.Image("AgainImg", again);
        Button againBtn = Make.Button("AgainBtn", again);
        // Both end panels start hidden.
        again.SetActive(false);
        GameObject next = Make.Ui("NextUI", canvas);
        Button nextBtn = Make.Button("NextBtn", next);
        next.SetActive(false);

        GameObject texiao = Make.Go("Texiao");
        // The effect does not start playing when it is created.
        texiao.AddComponent<ParticleSystem>().playOnAwake = false;
        Make.Prefab(texiao);
        GameObject line = Make.Go("Line");
        line.AddComponent<LineRenderer>();
        line.AddComponent<DodgeGameLine>();
        Make.Prefab(line);

        GameObject[] levels = new GameObject[4];
        // Level numbers 1 to 4 sit at indices 0 to 3.
        for (int i = 0; i < 4; i++) levels[i] = Level(i + 1, texiao, line);

        // Level 1: two balls, each with its shadow on the ground.
        GameObject enemys = levels[0].transform.Find("Enemys").gameObject;
        for (int i = 0; i < 2; i++)
        {
            // Ball 1 sits at (-3, 1) and moves at +3; ball 2 sits at (2, 2) and moves at -3, so
            // they head toward each other. Both positions are relative to Enemys, which sits at y
            // -3 in level 1.
            GameObject ball = Make.Go("Enemy1", enemys, i == 0 ? -3 : 2, 1 + i);
            ball.AddComponent<CircleCollider2D>().isTrigger = true;
            GameObject shadow = Make.Go("Shadow" + (i + 1), levels[0], 0, -3.6f);
            Make.Add<DodgeGameEnemy1>(ball, "_shadow", shadow, "_moveXspeed", i == 0 ? 3f : -3f);
            Make.Armature("EnemyDB", ball, 0, 0, "Idle", "Hit");
        }

        // Levels 2 and 3: three rows of points on each side, and the block / charger prefab.
        GameObject enemy2 = Make.Box(Make.Go("Enemy2"), 1.5f, 1.5f);
        UnityArmatureComponent db2 = Make.Armature("EnemyDB", enemy2, 0, 0, "Idle", "Hit", "Hit2");
        Make.Go("块主体", db2.gameObject).AddComponent<MeshRenderer>();
        Make.Go("炸弹阴影", db2.gameObject).AddComponent<MeshRenderer>();
        Make.Add<DodgeGameEnemy2>(enemy2);
        Make.Prefab(enemy2);
        // Levels 2 and 3, at indices 1 and 2, share one Enemy2 prefab.
        for (int l = 1; l < 3; l++)
        {
            Transform[] points = new Transform[6];
            // Points 0 to 2 are at x -5.5 and points 3 to 5 at x 5.5. In each group, y runs 0, 3,
            // -3.
            for (int i = 0; i < 6; i++) points[i] = Make.Go("Point" + i, levels[l], i < 3 ? -5.5f : 5.5f, new[] { 0f, 3f, -3f }[i % 3]).transform;
            Make.Add<DodgeGameLevel2>(levels[l], "_point", points, "_enemy2", enemy2);
        }

        // Level 4: six points and the monster prefab.
        GameObject enemy3 = Make.Box(Make.Go("Enemy3"), 1.5f, 1.5f);
        UnityArmatureComponent db3 = Make.Armature("EnemyDB", enemy3, 0, 0, "Idle", "Hit", "Warning", "FightBack");
        foreach (string part in new[] { "阴影", "右眼", "左眼", "警告" }) Make.Go(part, db3.gameObject).AddComponent<MeshRenderer>();
        Make.Add<DodgeGameEnemy3>(enemy3, "_time", 3f);
        Make.Prefab(enemy3);
        GameObject[] points3 = new GameObject[6];
        // Across each row, x runs -6, 0, 6. Points 0 to 2 are at y 3 and points 3 to 5 at y -1.
        for (int i = 0; i < 6; i++) points3[i] = Make.Go("Point" + i, levels[3], -6 + 6 * (i % 3), i < 3 ? 3 : -1);
        Make.Add<DodgeGameLevel3>(levels[3], "_points", points3, "_enemy3", enemy3);

        Sprite[] sprites = new Sprite[3];
        for (int i = 0; i < 3; i++) sprites[i] = new Sprite { name = "Again" + (i + 1) };
        // One time per entry of _levels, in the same order: 21 s for levels 1 to 3 and 30 s for
        // level 4.
        Make.Add<DodgeGameUI>(canvas, "_levelList", list, "_levelBtns", buttons, "_levels", levels,
            "_times", new[] { 21f, 21f, 21f, 30f }, "_againUI", again, "_againImg", againImg,
            "_againSprites", sprites, "_againBtn", againBtn, "_nextUI", next, "_nextBtn", nextBtn);
    }

    /// <summary>A level as the scene holds it, inactive until the list starts a copy.</summary>
    private static GameObject Level(int index, GameObject texiao, GameObject line)
    {
        GameObject level = Make.Go("Level" + index);
        GameObject player = Make.Go("Player", level, 0, -3);
        player.AddComponent<CircleCollider2D>().isTrigger = true;
        Make.Add<DodgeGamePlayer>(player, "_line", line);
        // Only level 1 lowers its Enemys to y -3, the same height as the player.
        Make.Go("Enemys", level, 0, index == 1 ? -3 : 0);
        Make.Add<DodgeGameLevel>(level, "_texiao", texiao);
        level.SetActive(false);
        return level;
    }
}
