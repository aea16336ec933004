// 制作手表: the front with the four numbers and their places, the hands, the glow gun and 夜光图层;
// the back with three gears; the lid, the click, the display, the hint finger, the pause menu and
// the closing effect.
using DragonBones;
using UnityEngine;

public static class MakeWatchScene
{
    public const string Name = "制作手表";

    public static void Build()
    {
        Make.Level();

        GameObject front = Make.Go("Front");
        string[] numbers = { "12", "3", "6", "9" };
        Vector2[] places = { new Vector2(0, 2), new Vector2(2, 0), new Vector2(0, -2), new Vector2(-2, 0) };
        for (int i = 0; i < 4; i++) Item("Num" + numbers[i], front, -7, 3 - 2 * i, "Place" + numbers[i], places[i], "放置3");
        GameObject hands = Make.Go("ZhiZhen", front);
        Item("HourHand", hands, 7, 2, "HourPlace", new Vector2(0, 0.6f), "放置3");
        Item("MinuteHand", hands, 7, 0, "MinutePlace", new Vector2(0.6f, 0), "放置3");
        hands.SetActive(false);
        SpriteRenderer glow = Make.Sprite(Make.Box(Make.Go("夜光图层", front, 0, -0.9f), 1, 0.6f));
        GameObject gun = Make.Box(Make.Go("NoctilucentGun", front, 7, -3), 0.6f, 0.6f);
        Make.Armature("GunBone", gun, 0, 0, "Work", "Static");
        Make.Go("Spray", gun).AddComponent<ParticleSystem>().playOnAwake = false;
        Make.Add<NoctilucentGunCtrl>(gun, "_sr", glow);
        gun.SetActive(false);

        GameObject back = Make.Go("Back");
        for (int i = 0; i < 3; i++) Item("Gear" + (i + 1), back, -7, 2 - 2 * i, "GearPlace" + (i + 1), new Vector2(i - 1, i == 1 ? -1 : 0.5f), "齿轮声音");
        back.SetActive(false);
        GameObject lid = Make.Go("GaiZi", null, 0, 10);
        Make.Sprite(lid);
        lid.SetActive(false);
        GameObject click = Make.Armature("Click", null, 0, 0, "Click").gameObject;
        click.SetActive(false);
        GameObject display = Make.Go("Display");
        Make.Sprite(display);
        display.SetActive(false);

        Make.Add<WatchMgr>(Make.Go("WatchMgr"), "_goFront", front, "_goZhiZhen", hands, "_goGun", gun, "_goBack", back,
            "_goGaiZi", lid, "_goClick", click, "_goDisplay", display);
        Make.Go("Finger", Make.Go("Finger_Tips", null, 0, -4)).transform.parent.gameObject.AddComponent<Finger_Tips>();
    }

    /// <summary>A part dragged onto its place, whose sprite shows only while the part is held.</summary>
    private static void Item(string name, GameObject parent, float x, float y, string placeName, Vector2 at, string sound)
    {
        GameObject place = Make.Box(Make.Go(placeName, parent, at.x, at.y), 0.6f, 0.6f);
        Make.Sprite(place).enabled = false;
        GameObject item = Make.Box(Make.Go(name, parent, x, y), 0.8f, 0.8f);
        Make.Sprite(item);
        Make.Add<WatchItemCtrl>(item, "Target", place, "AudioEffect", sound);
    }
}
