// 拼吊坠: the pendant with six places, two sets of three pieces to drag onto them, the three
// necklaces and the hint finger.
using UnityEngine;

public static class PendantScene
{
    public const string Name = "拼吊坠";

    public static void Build()
    {
        Make.Level();

        GameObject pendant = Make.Go("Pendant", null, 0, 1);
        Make.Sprite(pendant);
        GameObject[] sets = { Make.Go("Pendants1"), Make.Go("Pendants2") };
        for (int i = 0; i < 6; i++)
        {
            // Index i puts place i at (i % 3 - 1, i < 3 ? 1 : -1) on the pendant, so i = 4 gives
            // (0, -1).
            GameObject place = Make.Box(Make.Go("Place" + (i + 1), pendant, i % 3 - 1, i < 3 ? 1 : -1), 0.8f, 0.8f);
            // Pieces 1 to 3 go into Pendants1 at x = -6 and pieces 4 to 6 into Pendants2 at x = 6,
            // each set stacked at y = 2, 0, -2. Piece 5 sits at (6, 0).
            GameObject piece = Make.Box(Make.Go("Piece" + (i + 1), sets[i / 3], i < 3 ? -6 : 6, 2 - i % 3 * 2), 1, 1);
            Make.Sprite(piece);
            Make.Add<PendantCtrl>(piece, "Target", place, "AudioEffect", "放置3");
        }
        // Only the first set is active at start. PendantMgr gets the second set as _pendants2.
        sets[1].SetActive(false);

        GameObject[] necklaces = new GameObject[3];
        string[] names = { "项链白", "项链粉", "项链金" };
        for (int i = 0; i < 3; i++)
        {
            // All three necklaces share the position (-0.75, 0) and start hidden. PendantMgr gets
            // them in name order.
            necklaces[i] = Make.Go(names[i], null, -0.75f, 0);
            Make.Sprite(necklaces[i]);
            necklaces[i].SetActive(false);
        }
        Make.Add<PendantMgr>(Make.Go("PendantMgr"), "_pendants2", sets[1], "_goPendant", pendant, "_necklaces", necklaces);

        GameObject finger = Make.Go("Finger_Tips", null, 0, -4);
        Make.Go("Finger", finger);
        finger.AddComponent<Finger_Tips>();
    }
}
