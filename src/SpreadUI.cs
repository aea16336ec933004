/*
 * Controls the settings popup. It lines up the three audio toggles with AudioManager's mute state
 * on Start, slides panels in and out under a shared mask, and sends toggle clicks to AudioManager.
 * Each action also plays the button sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpreadUI : MonoBehaviour
{
    public Toggle togBGM;
    public Toggle togEffect;
    public Toggle togVoice;

    [SerializeField]
    private GameObject _goMask;

    void Start()
    {
        InitTog();
    }

    void InitTog()
    {
        // This branch runs only when a toggle's on state equals the channel's mute flag. It flips
        // that channel once through AudioManager and forces the toggle off.
        if (togBGM.isOn == Singleton<AudioManager>.Instance.IsMuteBGM())
        {
            Singleton<AudioManager>.Instance.OnClickBGM();
            // Assigning isOn fires the toggle's onValueChanged when the value really changes, so
            // any handler wired to it runs too.
            togBGM.isOn = false;
        }
        if (togEffect.isOn == Singleton<AudioManager>.Instance.IsMuteEffect())
        {
            Singleton<AudioManager>.Instance.OnClickEffect();
            togEffect.isOn = false;
        }
        if (togVoice.isOn == Singleton<AudioManager>.Instance.IsMuteVoice())
        {
            Singleton<AudioManager>.Instance.OnClickVoice();
            togVoice.isOn = false;
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region UI弹出关闭
    //UI弹出
    public void Show(GameObject obj)
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");

        obj.SetActive(true);
        // The panel is made active before tweening, so it is visible as it slides to local y 0
        // with an overshoot.
        obj.GetComponent<RectTransform>().DOLocalMoveY(0, 0.5f).SetEase(Ease.OutBack);
        _goMask.SetActive(true);
    }

    //UI关闭
    public void Close(GameObject obj)
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮");

        // The panel slides up to local y 1300 to leave the screen, over the same 0.5 seconds used
        // by the delay below.
        obj.GetComponent<RectTransform>().DOLocalMoveY(1300, 0.5f);

        // Hiding waits for the slide to finish. The mask is a single shared object, so closing any
        // panel hides it.
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.5f, () =>
        {
            obj.SetActive(false);
            _goMask.SetActive(false);
        });
    }
    #endregion

    #region 音效设置
    public void OnClickBGM()
    {
        // The channel is switched before the click sound plays.
        Singleton<AudioManager>.Instance.OnClickBGM();
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
    }

    public void OnClickEffect()
    {
        Singleton<AudioManager>.Instance.OnClickEffect();
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
    }

    public void OnClickVoice()
    {
        Singleton<AudioManager>.Instance.OnClickVoice();
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
    }
    #endregion
}
