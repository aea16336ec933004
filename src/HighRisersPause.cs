/*
 * Runs a pause panel animated with DOTween. OnPause disables the pause button, hides the running
 * object and shows a DragonBones animation. It then slides the panel, fades in an overlay and,
 * once the last tween ends, freezes time if allowed. OnContinue reverses the motion and re-enables
 * the button in its final callback. OnReturn restores time and landscape orientation before
 * loading the entry scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HighRisersPause : MonoBehaviour
{
    [SerializeField] private Button _pausebtn;
    [SerializeField] private Image[] _images;
    [SerializeField] private Button _continuebtn;
    [SerializeField] private Button _returnbtn;
    [SerializeField] private GameObject _run;
    [SerializeField] private DragonBones.UnityArmatureComponent _pauseDB;// 界面暂停动画组件

    private float _time;// 界面暂停动画时间
    private bool _stopTimeOnPause = true;// 暂停时是否停止时间

    // Use this for initialization
    void Start()
    {
        _pausebtn.onClick.AddListener(OnPause);
        _continuebtn.onClick.AddListener(OnContinue);
        _returnbtn.onClick.AddListener(OnReturn);
    }

    /// <summary>
    /// While time is frozen, the armature is stepped by hand using accumulated unscaled time, so
    /// the Idle animation keeps moving.
    /// </summary>
    private void Update()
    {
        if (Time.timeScale == 0)
        {
            _time += Time.unscaledDeltaTime; // 界面暂停动画记录时间
            _pauseDB.animation.GotoAndPlayByTime("Idle", _time);
        }
    }

    private void OnReturn()
    {
        Singleton<AudioManager>.Instance.PlayEffect("点击");

        // DOTween tweens use scaled time by default, so time is restored first. At a scale of 0
        // the slide-out would never complete and the scene would never load.
        Time.timeScale = 1.0f;
        _images[1].transform.DOLocalMoveX(-1500, 0.2f).onComplete = () =>
        {
            _images[0].DOFade(0f, 0.2f);
            transform.DOLocalMoveY(0, 0.2f).onComplete = () =>
            {
                _images[0].gameObject.SetActive(false);
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                SingletonNormal<SceneMgr>.Instance.LoadNextScene("游戏入口");
            };
        };
    }

    private void OnContinue()
    {
        Singleton<AudioManager>.Instance.PlayEffect("点击");

        _run.SetActive(true);
        Time.timeScale = 1.0f;
        _images[0].gameObject.SetActive(false);
        _images[1].transform.DOLocalMoveX(-1500, 0.2f).onComplete = () =>
        {
            _continuebtn.transform.DOLocalMoveY(0, 0.5f);
            _returnbtn.transform.DOLocalMoveY(0, 0.5f);
            transform.DOLocalMoveY(0, 0.2f).onComplete = () =>
            {
                _pausebtn.interactable = true;
                _images[0].DOFade(0f, 0.2f);
                _pauseDB.gameObject.SetActive(false);
            };
        };
    }

    private void OnPause()
    {
        // The button stays disabled until OnContinue's final callback, which stops a second pause
        // from starting while the tweens run.
        _pausebtn.interactable = false;
        Singleton<AudioManager>.Instance.PlayEffect("点击");

        _pauseDB.gameObject.SetActive(true);
        _run.SetActive(false);
        transform.DOLocalMoveY(370, 0.2f).onComplete = () =>
        {
            _continuebtn.transform.DOLocalMoveY(1000, 0.5f);
            _returnbtn.transform.DOLocalMoveY(1000, 0.5f);
            _images[0].gameObject.SetActive(true);
            _images[0].DOFade(0.7f, 0.2f);
            _images[1].transform.DOLocalMoveX(0, 0.2f).onComplete = () =>
            {
                // Time is frozen only in the last callback so that every pause tween finishes
                // first. SetTimeScaleBool(false) leaves the game running behind the panel.
                if (_stopTimeOnPause)
                {
                    Time.timeScale = 0.0f;
                }
            };
        };
    }

    public void SetTimeScaleBool(bool b)
    {
        _stopTimeOnPause = b;
    }

}
