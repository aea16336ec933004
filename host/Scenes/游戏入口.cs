// 游戏入口: the intro cartoon, the start canvases and the objects kept across scenes.
using UnityEngine;
using UnityEngine.UI;

public static class EntryScene
{
    public const string Name = "游戏入口";

    public static void Build()
    {
        // This root canvas is the parent of the three start canvases and of the cartoon canvas.
        GameObject canvas = Make.Canvas();
        Make.Go("VoiceManager").AddComponent<VoiceManager>();
        Make.Go("UI_ShowAd").AddComponent<UI_ShowAd>();
        // The exit dialog is built on its own root object, not under this canvas.
        ExitDialog();
        GameObject tg = Make.Ui("TGCanvas", canvas), xy = Make.Ui("XYCanvas", canvas), start = Make.Ui("StartCanvas", canvas);

        Button btnStart = Make.Button("开始游戏", start);
        Make.Add<StartGame>(btnStart.gameObject, "_btnStart", btnStart);
        SpreadUI spread = start.AddComponent<SpreadUI>();
        // The settings panel starts at y = 1300, and the Show and Close buttons pass it to
        // SpreadUI as their argument.
        GameObject mask = Make.Ui("Mask", start), panel = Make.Ui("SetPanel", start, 0, 1300);
        Make.Button("btnSet", start, spread, "Show", panel);
        Make.Button("btnSetClose", panel, spread, "Close", panel);
        // Each toggle starts on and calls SpreadUI's OnClickBGM, OnClickEffect or OnClickVoice. It
        // is also stored in SpreadUI's field of the same tog name.
        foreach (string k in new[] { "BGM", "Effect", "Voice" }) Make.Set(spread, "tog" + k, Make.Toggle("tog" + k, panel, true, spread, "OnClick" + k));
        Make.Set(spread, "_goMask", mask);
        mask.SetActive(false);
        panel.SetActive(false);

        UI_LanguageMgr lang = Make.Ui("Language", start).AddComponent<UI_LanguageMgr>();
        Toggle cn = Make.Toggle("togCN", lang.gameObject, false, lang, "SetChinese"), en = Make.Toggle("togENG", lang.gameObject, false, lang, "SetEnglish");
        // A shared ToggleGroup makes the two language toggles exclusive. Both start off.
        cn.group = en.group = lang.gameObject.AddComponent<ToggleGroup>();
        // This sets _imgs, _togCN and _togENG on lang in turn. The start button's image is the
        // only entry in _imgs.
        Make.Set(Make.Set(Make.Set(lang, "_imgs", new[] { btnStart.image }), "_togCN", cn), "_togENG", en);

        Make.Button("关于我们", xy);
        Make.Button("隐私协议", xy);
        GameObject scroll = Make.Ui("Scroll", xy);
        // IsShowXieYi is set to true, and the scroll that holds the close button starts hidden.
        Make.Add<UIAboutUsMgr>(xy, "IsShowXieYi", true, "_btnClose", Make.Button("btnCloseXieYi", scroll), "_goScroll", scroll);
        scroll.SetActive(false);

        GameObject more = Make.Button("btnMore", tg).gameObject, mini = Make.Ui("MiniGame", tg, -760, 0);
        // The three panels sit under btnMore in the order contact, like, more. Pos0 to Pos2 are
        // placed 150, 300 and 450 units below it, and UIMoreMgr gets them as _trans alongside
        // _Items.
        Transform[] items = { Panel<UI_ContactUs>(more, "SendEmail", "SendQQ", "Back"), Panel<UI_LikeUs>(more, "LikeUs", "DontLikeUs"), Panel<UI_More>(more, "GoToApp", "Back") };
        Transform[] trans = new Transform[3];
        for (int i = 0; i < 3; i++) trans[i] = Make.Go("Pos" + i, more, 0, -150 * (i + 1)).transform;
        Make.Add<UIMoreMgr>(more, "_trans", trans, "_Items", items, "_goMiniGame", mini);
        Make.Add<UIMiniGameMgr>(mini, "_btnGame1", Make.Button("HarvestingFruit", mini), "_btnGame2", Make.Button("HighRisers", mini), "_btnGame3", Make.Button("DodgeGame", mini));

        GameObject cc = Make.Ui("CartoonCanvas", canvas), cartoon = Make.Ui("UICartoonMgr", cc);
        // The cartoon armature plays Step, and its playLength is set to 5.
        Make.Armature("Cartoon", cartoon, 0, 0, "Step").playLength = 5f;
        Make.Add<UICartoonMgr>(cartoon, "_tgCanvas", tg, "_xyCanvas", xy, "_startCanvas", start,
            "_btnSkip", Make.Button("btnSkip", cc), "_colors", new[] { Color.white, Color.yellow });
        // All three canvases start hidden. UICartoonMgr gets all three together with the skip
        // button.
        tg.SetActive(false);
        xy.SetActive(false);
        start.SetActive(false);
    }

    /// <summary>
    /// Builds a UI object named after the component type T and adds T to it. It then creates one
    /// button for each method name and wires it to the method of T with that name. Only GoToApp
    /// gets a string argument; the rest get null.
    /// </summary>
    private static Transform Panel<T>(GameObject parent, params string[] methods) where T : Component
    {
        GameObject go = Make.Ui(typeof(T).Name, parent);
        T c = go.AddComponent<T>();
        foreach (string m in methods) Make.Button(m, go, c, m, m == "GoToApp" ? "com.example.puzzlegarden" : null);
        return go.transform;
    }

    /// <summary>
    /// Builds the exit dialog: a root with a CanvasScaler and UIMoreGameConfig set to the config
    /// value shown, plus a hidden ExitUI. Its close and exit buttons call UI_ExitGame's Close and
    /// ExitGame.
    /// </summary>
    private static void ExitDialog()
    {
        GameObject go = Make.Ui("UI_ExitGame"), ui = Make.Ui("ExitUI", go);
        go.AddComponent<CanvasScaler>();
        Make.Add<UIMoreGameConfig>(go, "CurrentConfig", UIMoreGameConfig.Config.Vivo);
        UI_ExitGame exit = Make.Add<UI_ExitGame>(go, "objExitUI", ui, "_imgs", new[] { Make.Image("退出游戏", ui) },
            "_gameIcon", Make.Image("GameIcon", ui), "_btnGo", Make.Button("btnGo", ui));
        Make.Button("btnClose", ui, exit, "Close");
        Make.Button("btnExit", ui, exit, "ExitGame");
        ui.SetActive(false);
    }
}
