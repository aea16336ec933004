// 关卡选择: the four level displays, the side roles that walk in, the roles that greet (same order),
// the role point and the display.
using DragonBones;
using UnityEngine;

public static class LevelSelectScene
{
    public const string Name = "关卡选择";
    /// <summary>
    /// This role order is shared: the result scene indexes its roles with this same array.
    /// </summary>
    public static readonly string[] Roles = { "小狗", "小兔", "小鹿", "狸猫", "猴子" };

    public static void Build()
    {
        Make.Canvas();
        Make.Go("VoiceManager").AddComponent<VoiceManager>();
        GameObject display = Make.Go("Display", null, 2, 0);
        GameObject[] levels = new GameObject[4];
        string[] names = { "戒指", "项链", "头饰", "手表" };
        for (int i = 0; i < 4; i++)
        {
            levels[i] = Make.Go(names[i], display);
            Make.Sprite(levels[i]);
            levels[i].SetActive(false);
        }
        // The display and all four level pieces start hidden.
        display.SetActive(false);
        GameObject[] sideRoles = new GameObject[5], roles = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Side roles enter from x -12. Greeting roles stand at x -5, the same spot as
            // RolePoint.
            sideRoles[i] = Make.Prefab(Make.Armature("Side" + Roles[i], null, -12, -2, "Walk").gameObject);
            roles[i] = Make.Prefab(Make.Armature(Roles[i], null, -5, -2, "Wave", "Order").gameObject);
        }
        Make.Add<SelectGameMgr2>(Make.Go("SelectGameMgr2"), "_levels", levels, "_sideRoles", sideRoles,
            "_roles", roles, "_rolePoint", Make.Go("RolePoint", null, -5, -2), "_goDisplay", display);
    }
}
