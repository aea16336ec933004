/*
 * Wires the start button so that one click asks SceneMgr to load the level-selection scene and
 * plays the button sound effect.
 */
using UnityEngine.UI;
using UnityEngine;

public class StartGame : MonoBehaviour
{
    [SerializeField] private Button _btnStart;

    void Start()
    {
        _btnStart.onClick.AddListener(() =>
        {
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("关卡选择");
            //音效
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
        });
    }
}
