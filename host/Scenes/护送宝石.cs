// 护送宝石: the player on its start block, a row of blocks to its right (some tagged Pedal, the
// last tagged Finish), the progress bar, the pause menu and the closing effect.
using UnityEngine;
using UnityEngine.UI;

public static class ProtectGemScene
{
    public const string Name = "护送宝石";

    public static void Build()
    {
        GameObject canvas = Make.Level();

        Make.Sprite(Make.Go("Block0", null, 0, -2));
        GameObject player = Make.Armature("Player", null, 0, -0.5f, "Idle", "Jump", "Fall", "Dry", "Happy").gameObject;
        string[] tags = { "Pedal", "Untagged", "Pedal", "Untagged", "Untagged", "Finish" };
        for (int i = 1; i <= tags.Length; i++)
        {
            GameObject block = Make.Box(Make.Go("Block" + i, null, 3 * i, -2), 2, 1);
            Make.Sprite(block);
            block.tag = tags[i - 1];
            if (block.tag == "Pedal") block.AddComponent<DragonBones.UnityArmatureComponent>().animationNames.Add("Step");
        }
        Make.Add<ProtectGemCtrl>(Make.Go("ProtectGemCtrl"), "_player", player);

        GameObject bar = Make.Ui("Progress", canvas, 0, 4);
        Image fill = Make.Image("Fill", bar);
        fill.fillAmount = 0;
        Make.Add<CommonProgress>(bar, "_imgFill", fill, "_totalStep", tags.Length);
    }
}
