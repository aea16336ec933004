// 制作项链: the three style buttons, the threading machine with its armature, the rope, the three
// pendant prefabs and the tap hint.
using UnityEngine;

public static class MakeNecklaceScene
{
    public const string Name = "制作项链";

    public static void Build()
    {
        GameObject canvas = Make.Level();

        GameObject mask = Make.Ui("NecklaceMask", canvas);
        // There is one button per style name, and the same three names are used for the necklaces
        // in 拼吊坠.
        foreach (string style in new[] { "项链白", "项链粉", "项链金" }) Make.Button(style, mask);
        mask.AddComponent<NecklaceMaskMgr>();

        // The rope starts at y = 10, above the rest of the scene, and NecklaceMakeCtrl gets it as
        // _goRope.
        GameObject rope = Make.Go("Rope", null, -3, 10);
        Make.Sprite(rope);
        GameObject[] pendants = new GameObject[3];
        string[] names = { "吊坠白", "吊坠粉", "吊坠金" };
        for (int i = 0; i < 3; i++)
        {
            pendants[i] = Make.Go(names[i]);
            Make.Sprite(pendants[i]);
            // Each pendant is built and then made a prefab; NecklaceMakeCtrl gets all three as
            // _preGos, in the order of names.
            Make.Prefab(pendants[i]);
        }
        GameObject machine = Make.Box(Make.Go("Machine", null, 1, 2), 3, 3);
        Make.Armature("MachineDB", machine, 0, 0, "Work");
        Make.Add<NecklaceMakeCtrl>(machine, "_goRope", rope, "_preGos", pendants);

        GameObject tips = Make.Go("Tips_Touch");
        GameObject finger = Make.Go("Finger", tips);
        // The finger and the arrow start hidden. Tips_Touch gets the finger and the Animation
        // added to the arrow.
        finger.SetActive(false);
        GameObject arrow = Make.Go("Arrow", tips);
        Make.Sprite(arrow);
        arrow.SetActive(false);
        Make.Add<Tips_Touch>(tips, "objFinger", finger, "animationTip", arrow.AddComponent<Animation>());
    }
}
