// 分辨宝石: the tips, the five gem containers, the gem prefab, the gem point and the win armature.
using UnityEngine;

public static class SelectGemScene
{
    public const string Name = "分辨宝石";

    public static void Build()
    {
        GameObject canvas = Make.Level();

        // The tips sit high, at y 11.
        GameObject tips = Make.Go("Tips", null, 0, 11);
        GameObject[] tipsObj = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The tips are placed at x -3, 0 and 3 and start fully transparent.
            tipsObj[i] = Make.Go("Tip" + (i + 1), tips, i * 3 - 3, 0);
            Make.Sprite(tipsObj[i]).color = new Color(1, 1, 1, 0);
        }
        GameObject mask = Make.Ui("Mask", canvas);
        mask.SetActive(false);

        GameObject[] containers = new GameObject[5];
        for (int i = 0; i < 5; i++) containers[i] = Make.Ui("Container" + (i + 1), canvas);
        GameObject point = Make.Ui("GemPoint", canvas, 7, -4);
        // The tag is set before the point is hidden.
        point.tag = "GemPoint";
        point.SetActive(false);

        // Built as a button with no parent and then turned into the gem prefab. Its effect does
        // not play on creation.
        GameObject item = Make.Button("GemItem", null).gameObject;
        item.AddComponent<GemCtrl>();
        Make.Image("Gem", item).gameObject.AddComponent<ParticleSystem>().playOnAwake = false;
        Make.Prefab(item);

        GameObject win = Make.Armature("Win", null, 0, 0, "Step").gameObject;
        win.SetActive(false);

        Make.Add<SelectGemMgr>(Make.Go("SelectGemMgr"), "_goTips", tips, "_goMask", mask, "_preItem", item,
            "_goWin", win, "_goPoint", point, "_containers", containers, "_tipsObj", tipsObj);
    }
}
