// 黄金矿工: the claw 爪子 swinging on its pivot, the items in a fan below it, the walls, the rocket
// and its blast, the gold/rocket/time texts, the pause menu and the closing effect.
using UnityEngine;

public static class GoldDigScene
{
    public const string Name = "黄金矿工";

    public static void Build()
    {
        GameObject canvas = Make.Level();
        Make.Go("GoldDigMgr").AddComponent<GoldDigMgr>();
        GameObject tips = Make.Go("Tips_Touch"), arrow = Make.Go("Arrow", tips);
        Make.Sprite(arrow);
        // Unlike 制作项链, the finger and arrow here stay active.
        Make.Add<Tips_Touch>(tips, "objFinger", Make.Go("Finger", tips), "animationTip", arrow.AddComponent<Animation>());

        // The pivot at (0, 3.5) is both the first line point and _point. The claw hangs 0.5 below
        // it, with LinePoint2 0.25 above the claw's centre and ItemPoint 0.5 below it.
        GameObject pivot = Make.Go("Pivot", null, 0, 3.5f);
        GameObject claw = Make.Box(Make.Go("爪子", null, 0, 3), 0.5f, 0.5f);
        claw.AddComponent<LineRenderer>();
        // The rocket and the blast are built in the scene, then made prefabs for HookCtrl.
        GameObject rocket = Make.Box(Make.Go("Rocket"), 0.4f, 0.4f);
        rocket.AddComponent<RocketCtrl>();
        GameObject blast = Make.Go("RocketPs");
        blast.AddComponent<ParticleSystem>().playOnAwake = false;
        HookCtrl hook = Make.Add<HookCtrl>(claw, "LinePoint1", pivot, "LinePoint2", Make.Go("LinePoint2", claw, 0, 0.25f),
            "_point", pivot, "_itemPoint", Make.Go("ItemPoint", claw, 0, -0.5f), "_preRocket", Make.Prefab(rocket), "_preRocketPs", Make.Prefab(blast));

        // Five items 5 units from the pivot, at 0, 30, -30, -55 and 55 degrees of the swing.
        string[] tags = { "GoldBig", "GoldSmall", "StoneBig", "StoneSmall", "GoldBox" };
        float[] angles = { 0, 30, -30, -55, 55 }, sizes = { 1.2f, 0.7f, 1.2f, 0.7f, 1f };
        for (int i = 0; i < 5; i++)
        {
            // Each item sits at (5 sin a, 3.5 - 5 cos a), 5 units from the pivot. At 30 degrees
            // that is (2.5, about -0.83). Sizes pair by index: 1.2 for the big items, 0.7 for the
            // small ones and 1 for the box.
            float a = angles[i] * Mathf.Deg2Rad;
            GameObject item = Make.Box(Make.Go(tags[i], null, 5 * Mathf.Sin(a), 3.5f - 5 * Mathf.Cos(a)), sizes[i], sizes[i]);
            item.tag = tags[i];
            // Only the two gold items, indices 0 and 1, get a Shine particle system, and it does
            // not play on awake.
            if (i < 2) Make.Go("Shine", item).AddComponent<ParticleSystem>().playOnAwake = false;
        }
        // GameObject.Find locates the box by the name the loop gave it. The Boom child starts
        // hidden and is handed to GoldBoxCtrl.
        GameObject box = GameObject.Find("GoldBox"), boom = Make.Go("Boom", box);
        boom.SetActive(false);
        Make.Armature("Box", box, 0, 0, "Open2");
        Make.Add<GoldBoxCtrl>(box, "_goBoom", boom);
        // Side walls stand at x = ±8.5 and a floor at y = -4.8, each tagged Wall.
        Wall(-8.5f, 0, 0.5f, 10);
        Wall(8.5f, 0, 0.5f, 10);
        Wall(0, -4.8f, 18, 0.5f);

        // The texts and the rocket button are parented to the canvas, not to the GoldDigUIMgr
        // object. GoldDigUIMgr also gets the hook.
        Make.Add<GoldDigUIMgr>(Make.Ui("GoldDigUIMgr", canvas), "_txtGold", Make.Text("txtGold", canvas), "_btnRocket", Make.Button("btnRocket", canvas),
            "_txtRocket", Make.Text("txtRocket", canvas), "_txtTime", Make.Text("txtTime", canvas), "_hookCtrl", hook);
    }

    private static void Wall(float x, float y, float w, float h)
    {
        Make.Box(Make.Go("Wall", null, x, y), w, h).tag = "Wall";
    }
}
