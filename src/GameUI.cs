/*
 * Handles the in-game pause menu, with a button sound on each action. Pause hides the native ad
 * and freezes time, Continue resumes it, Replay reloads the active scene and Return loads another
 * scene through SceneMgr. Start makes sure an EventSystem exists so the UI buttons receive input,
 * and sets a localized sprite on _img.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUI : Singleton<GameUI>
{
    public GameObject objUI;
    public GameObject objPauseButton;
    [SerializeField] private Image _img;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        //检测是否存在事件系统 没有则生成
        if (EventSystem.current == null)
        {
            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            eventSystem.AddComponent<StandaloneInputModule>();
        }

        SetImg();
    }

    private void SetImg()
    {
        // The image's GameObject name is the lookup key for the localized sprite, and
        // SetNativeSize then resizes the image to it.
        _img.sprite = LanguageLocalization.GetImg(_img.gameObject.name);
        _img.SetNativeSize();
    }

    /// <summary>
    /// 游戏暂停UI监听方法
    /// </summary>
    public void Pause()
    {
        Singleton<UI_ShowAd>.Instance.HideNative();
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        // The enemy scripts skip their movement while timeScale is 0, so this also freezes
        // gameplay.
        Time.timeScale = 0f;
        objUI.SetActive(true);
        objPauseButton.SetActive(false);
    }

    /// <summary>
    /// 继续游戏UI监听方法
    /// </summary>
    public void Continue()
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        Time.timeScale = 1f;
        objUI.SetActive(false);
        objPauseButton.SetActive(true);
    }

    /// <summary>
    /// 重玩UI监听方法
    /// </summary>
    public void Replay()
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        // timeScale is global and survives scene loads, so it is reset first or the reloaded scene
        // would start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        objUI.SetActive(false);

        // Stops every coroutine on the WaitToDoSomething singleton, which runs delayed actions
        // such as GameOverEffect's scene load.
        SingletonMono<WaitToDoSomething>.Instance.StopAllCoroutines();
    }

    /// <summary>
    /// 关卡选择UI监听方法
    /// </summary>
    public void Return(string sceneName)
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        Time.timeScale = 1f;
        SceneMgr.Instance.LoadNextScene(sceneName);
        objUI.SetActive(false);
    }
}
