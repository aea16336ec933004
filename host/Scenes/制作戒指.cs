// 制作戒指: the sewing step (the laser tool with its HandlerCollider, the ring outline, the marks)
// and the pouring step (the gold pot and the mould), the pause menu and the closing effect.
using DragonBones;
using UnityEngine;

public static class MakeRingScene
{
    public const string Name = "制作戒指";

    public static void Build()
    {
        Make.Level();
        Make.Go("Finger", Make.Go("Finger_Tips")).transform.parent.gameObject.AddComponent<Finger_Tips>();

        GameObject sewing = Make.Go("Sewing");
        SpriteRenderer outline = Make.Sprite(Make.Go("RingOutline", sewing));
        for (int i = 0; i < 4; i++)
        {
            float a = i * Mathf.PI / 2;
            Make.Box(Make.Go("Mark" + i, sewing, 1.5f * Mathf.Cos(a), 1.5f * Mathf.Sin(a)), 0.4f, 0.4f).tag = "ItemCol";
        }
        Tool("LazerGun", sewing, 5, -2, outline, 4).postFinished = "FinishSewing";

        GameObject pour = Make.Go("DropWater");
        GameObject mould = Make.Box(Make.Go("Mould", pour), 1.5f, 1.5f);
        UnityArmatureComponent fill = Make.Armature("MouldBone", mould, 0, 0, "Fill", "After");
        GameObject pot = Make.Box(Make.Go("GoldBottom", pour, -5, -2), 1, 1);
        pot.AddComponent<Animation>();
        Make.Go("GoldWater", pot).AddComponent<ParticleSystem>().playOnAwake = false;
        Make.Add<GoldBottomCtrl>(pot, "Targets", new[] { mould }, "DelayTime", 2f, "PsDelayTime", 0.5f,
            "AudioEffect", "倒金水", "Offset", new Vector3(0, 1.5f, 0), "_bone", fill);
        pour.SetActive(false);

        Make.Add<MakeRingMgr>(Make.Go("MakeRingMgr"), "_goSewing", sewing, "_goDropWater", pour);
    }

    /// <summary>A tool dragged over the marks: LazerGunCtrl, its armature and the HandlerCollider
    /// that fades sr in once count marks are rubbed (shared with 雕刻戒指).</summary>
    public static HandlerCollider Tool(string name, GameObject parent, float x, float y, SpriteRenderer sr, int count)
    {
        GameObject tool = Make.Box(Make.Go(name, parent, x, y), 0.6f, 0.6f);
        Make.Armature("GunBone", tool, 0, 0, "Work", "Static");
        tool.AddComponent<LazerGunCtrl>();
        return Make.Add<HandlerCollider>(tool, "stainCount", count, "sr", sr, "AudioEffect", "");
    }
}
