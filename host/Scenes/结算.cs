// 结算: the roles (in SelectGameMgr2's order) and the result item with its end point; GameEnd with
// its colours and the four endings (ring, necklace, headwear, watch) that Game_Animations plays.
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public static class ResultScene
{
    public const string Name = "结算";

    public static void Build()
    {
        GameObject canvas = Make.Canvas();
        Make.Go("VoiceManager").AddComponent<VoiceManager>();
        GameObject[] roles = new GameObject[5];
        // Builds five role armatures at (-5, -2), named from LevelSelectScene.Roles in index
        // order. Each plays HappyFinish2 and becomes a prefab, and GameResultMgr gets them as
        // _preRoles.
        for (int i = 0; i < 5; i++) roles[i] = Make.Prefab(Make.Armature(LevelSelectScene.Roles[i], null, -5, -2, "HappyFinish2").gameObject);
        GameObject item = Make.Go("ResultItem", null, -4, 0);
        Make.Sprite(item);
        Make.Add<GameResultMgr>(Make.Go("GameResultMgr"), "_preResultItem", Make.Prefab(item),
            "_itemEndPoint", Make.Go("ItemEndPoint", null, 3, 1), "_preRoles", roles);

        string[] titles = { "制作戒指", "制作项链", "制作头饰", "制作手表" };
        GameObject[] endings = new GameObject[4];
        // The endings are indexed by title. Index 1 plays Step1 on its left armature and index 2
        // plays newAnimation on its right; every other side plays Step.
        for (int i = 0; i < 4; i++) endings[i] = Make.Prefab(Ending(titles[i], i == 1 ? "Step1" : "Step", i == 2 ? "newAnimation" : "Step"));
        GameEnd end = Make.Ui("GameEnd", canvas).AddComponent<GameEnd>();
        end.colors = new[] { Color.yellow, Color.red, Color.blue };
        end.BtnColors = new[] { Color.white, Color.green };
        end.prefAnimations = endings;
    }

    private static GameObject Ending(string title, string left, string right)
    {
        // Substring(2) drops the first two characters of the title, so 制作戒指 becomes Ending戒指.
        GameObject go = Make.Ui("Ending" + title.Substring(2));
        Text text = Make.Text("Title", go);
        // The title text starts hidden. Game_Animations gets it as _txtTitle and its Title is set
        // to the full title.
        text.gameObject.SetActive(false);
        Game_Animations anim = Make.Add<Game_Animations>(go, "_btnSkip", Make.Button("btnSkip", go), "_txtTitle", text);
        anim.Title = title;
        anim.imgs = new[] { Make.Image("BG", go), Make.Image("Ribbon", go) };
        anim.animationLeft = Bone("Left", go, left);
        anim.animationRight = Bone("Right", go, right);
        return go;
    }

    private static Animation Bone(string name, GameObject parent, string animation)
    {
        // Left armatures sit at x = -4 and right ones at x = 4. Each starts inactive, and
        // Game_Animations gets the Animation component added to it, not the armature itself.
        UnityArmatureComponent bone = Make.Armature(name, parent, name == "Left" ? -4 : 4, 0, animation);
        bone.gameObject.SetActive(false);
        return bone.gameObject.AddComponent<Animation>();
    }
}
