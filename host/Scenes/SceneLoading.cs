// SceneLoading: the loading screen that SceneMgr passes through, with its jumping armature.
using DragonBones;
using UnityEngine;

public static class SceneLoadingScene
{
    public const string Name = "SceneLoading";

    public static void Build()
    {
        GameObject ctrl = Make.Ui("SceneLoadingCtrl", Make.Canvas());
        UnityArmatureComponent bone = Make.Armature("Loading", ctrl, 0, 0, "Jump");
        bone.gameObject.SetActive(false);
        Make.Add<SceneLoadingCtrl>(ctrl, "_bone", bone);
    }
}
