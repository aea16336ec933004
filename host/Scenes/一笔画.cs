// 一笔画: three levels of grids on the "Grid" layer, 23.4 apart (the first playable, two in
// DrawLineMgr's list), the role, line and gem prefabs, the gem point, the burst and the finger.
using UnityEngine;

public static class OneStrokeScene
{
    public const string Name = "一笔画";

    // x y of each grid: the first step, the cells the stroke runs through, then one left empty.
    private static readonly float[] Cells = { -3, -1, -1, -1, 1, -1, 3, -1, 3, 1, 1, 1, -1, 1 };

    public static void Build()
    {
        Make.Level();
        Make.Go("Finger", Make.Go("Finger_Tips")).transform.parent.gameObject.AddComponent<Finger_Tips>();
        Make.Go("Ps_SelectAll2").AddComponent<ParticleSystem>().playOnAwake = false;
        Make.Go("GemPoint", null, -7, 3).tag = "GemPoint";

        GameObject line = Make.Prefab(Make.Go("Line"));
        GameObject role = Item("Role");
        GameObject[] gems = { Item("Gem1"), Item("Gem2"), Item("Gem3") };
        int layer = LayerMask.NameToLayer("Grid");
        GameObject[] levels = new GameObject[3];
        for (int l = 0; l < 3; l++)
        {
            GameObject level = Make.Go("Level" + (l + 1), null, 23.4f * l, 0);
            Make.Go("StartPoint", level, -6, -1);
            Make.Go("EndPoint", level, 6, -1);
            // Level n has n + 2 gems.
            for (int i = 0; i < 7; i++)
            {
                GameObject grid = Make.Box(Make.Go("Grid" + i, level, Cells[2 * i], Cells[2 * i + 1]), 1.8f, 1.8f);
                grid.layer = layer;
                grid.tag = i == 0 ? "FirstStepGrid" : i <= l + 3 ? "HasGemGrid" : "Untagged";
                grid.AddComponent<SpriteRenderer>();
                grid.AddComponent<GridCtrl>();
            }
            DrawLineCtrl ctrl = Make.Add<DrawLineCtrl>(level, "_preLine", line, "_preRole", role);
            ctrl.GridMask = LayerMask.GetMask("Grid");
            ctrl.IsFinalLevel = l == 2;
            level.SetActive(l == 0);
            levels[l] = level;
        }
        Make.Add<DrawLineMgr>(Make.Go("DrawLineMgr"), "_preGems", gems, "_levels", new[] { levels[1], levels[2] });
    }

    /// <summary>A prefab that bobs when linked, with its particles as a child.</summary>
    private static GameObject Item(string name)
    {
        GameObject go = Make.Go(name);
        go.AddComponent<DrawLineItemCtrl>();
        Make.Go("Ps", go).AddComponent<ParticleSystem>().playOnAwake = false;
        return Make.Prefab(go);
    }
}
