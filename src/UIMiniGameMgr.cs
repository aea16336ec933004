/*
 * Three buttons each play the button sound and ask SceneMgr to load a fixed mini-game scene by
 * name, which goes through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMiniGameMgr : MonoBehaviour
{
    [SerializeField]
    private Button _btnGame1;
    [SerializeField]
    private Button _btnGame2;
    [SerializeField]
    private Button _btnGame3;

    void Start()
    {
        _btnGame1.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            // The scene name must match a scene in the build, or the later async load in
            // SceneLoadingCtrl fails.
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("HarvestingFruit");
        });

        _btnGame2.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("HighRisers");
        });

        _btnGame3.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("DodgeGame");
        });
    }
}
