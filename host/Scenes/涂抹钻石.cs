// 涂抹钻石: the setting that fades in, the marks to rub (tagged ItemCol) under the circling hint,
// the brush carrying HandlerCollider (dragged by ItemCtrlBase), and the gems with their places.
using UnityEngine;

public static class SmearDiamondScene
{
    public const string Name = "涂抹钻石";

    public static void Build()
    {
        Make.Level();
        Make.Go("Finger", Make.Go("Finger_Tips")).transform.parent.gameObject.AddComponent<Finger_Tips>();

        SpriteRenderer setting = Make.Sprite(Make.Go("Setting", null, 0, 1));
        GameObject marks = Make.Go("Marks", null, -1.75f, -2.3f);
        for (int i = 0; i < 3; i++) Make.Box(Make.Go("Mark" + (i + 1), marks, i - 1, 0), 0.5f, 0.5f).tag = "ItemCol";
        GameObject brush = Make.Box(Make.Go("Brush", null, 6, -3), 0.6f, 0.6f);
        Make.Add<ItemCtrlBase>(brush, "Targets", new GameObject[0]);
        Make.Add<HandlerCollider>(brush, "stainCount", 3, "sr", setting, "AudioEffect", "喷漆", "DestroyOnOver", true, "DestroyObj", marks);

        GameObject[] gems = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject place = Make.Box(Make.Go("GemPlace" + (i + 1), null, 2 * i - 2, 1.5f), 0.5f, 0.5f);
            gems[i] = Make.Box(Make.Go("Gem" + (i + 1), null, 2 * i - 2, -3.5f), 0.8f, 0.8f);
            Make.Sprite(gems[i]);
            Make.Add<TouShiGemCtrl>(gems[i], "Target", place, "AudioEffect", "放置3");
            gems[i].SetActive(false);
        }
        Make.Add<TouShiMgr>(Make.Go("TouShiMgr"), "_goGem", gems[0], "_gemArr", new[] { gems[1], gems[2] });
    }
}
