// 制作头饰: the laser gun (tagged ItemCol, its armature a child) and the gems it crushes, the
// first showing, the rest in LazerGunMgr's list.
using DragonBones;
using UnityEngine;

public static class MakeHeadwearScene
{
    public const string Name = "制作头饰";

    public static void Build()
    {
        Make.Level();
        Camera.main.orthographicSize = 5.3f;

        GameObject gun = Make.Box(Make.Go("LazerGun", null, 5, -3), 1, 1);
        gun.tag = "ItemCol";
        Make.Armature("GunDB", gun, 0, 0, "Static", "Work");
        gun.AddComponent<LazerGunCtrl>();

        GameObject[] next = new GameObject[2];
        for (int i = 0; i < 3; i++)
        {
            UnityArmatureComponent gem = Make.Armature("Gem" + (i + 1), null, 0, 0.5f, "Step1", "Step2", "Step3", "Step4", "After");
            Make.Box(gem.gameObject, 2, 2).AddComponent<GemAnimCtrl>();
            if (i == 0) continue;
            gem.gameObject.SetActive(false);
            next[i - 1] = gem.gameObject;
        }
        Make.Add<LazerGunMgr>(Make.Go("LazerGunMgr"), "_gemArr", next);
    }
}
