// 雕刻戒指: the pattern panel (role, love, flower), the carving step (the patterns, the marks and
// the carving tool with its HandlerCollider), the finger hint, the pause menu and the closing effect.
using UnityEngine;

public static class CarveRingScene
{
    public const string Name = "雕刻戒指";

    public static void Build()
    {
        GameObject canvas = Make.Level();
        Make.Go("Finger", Make.Go("Finger_Tips")).transform.parent.gameObject.AddComponent<Finger_Tips>();

        GameObject panel = Make.Ui("RingMask", canvas);
        Make.Add<RingMaskMgr>(panel, "_btnRole", Make.Button("btnRole", panel), "_btnLove", Make.Button("btnLove", panel),
            "_btnFlower", Make.Button("btnFlower", panel));

        // The patterns sit on the ring at (1, -2), where the hint points; the tool starts at the hint's start.
        GameObject carving = Make.Go("Carving");
        string[] names = { "小狗", "小兔", "小鹿", "狸猫", "猴子", "Love", "Flower" };
        GameObject[] icons = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            icons[i] = Make.Go("图案" + names[i], carving, 1, -2);
            Make.Sprite(icons[i], i < 5 ? "雕刻戒指图案/图案" + names[i] : null);
            icons[i].SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            float a = i * Mathf.PI / 2;
            Make.Box(Make.Go("Mark" + i, carving, 1 + Mathf.Cos(a), -2 + Mathf.Sin(a)), 0.4f, 0.4f).tag = "ItemCol";
        }
        HandlerCollider tool = MakeRingScene.Tool("CarveTool", carving, 7, -2.2f, null, 4);
        carving.SetActive(false);

        Make.Add<RingCarvingMgr>(Make.Go("RingCarvingMgr"), "_goCarving", carving, "_handlerCol", tool, "_iconArr", icons);
    }
}
