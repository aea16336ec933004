/*
 * Shows one continue panel chosen by index and offers two buttons. Watch asks the Android activity
 * to ShowMyVideoAd, and Exit declines. Each button hides the panel it was shown with, then
 * broadcasts its outcome through MessageCenter for the listeners to act on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers to go on once after watching a video; its answers are messages to HighRisersManager.
/// </summary>
public class WatchVideoContinue : MonoBehaviour
{
    public static bool IsWatchVideo = true;//是否可以看视频继续
    public static WatchVideoContinue Instance;
    [SerializeField] private GameObject[] _continueUI;//继续界面
    [SerializeField] private Button _watchbtn;
    [SerializeField] private Button _exitbtn;
    private int _index;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _watchbtn.onClick.AddListener(OnWatch);
        _exitbtn.onClick.AddListener(OnExit);
    }

    public void SetContinueUI(int index, bool show)
    {
        // Kept so that both button handlers hide the same panel this call showed. The index must
        // lie within _continueUI, or the next line throws.
        _index = index;
        _continueUI[index].SetActive(show);
    }

    private void OnWatch()
    {
        Singleton<AudioManager>.Instance.PlayEffect("点击");
        SetContinueUI(_index, false);
        //播放视频广告
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("ShowMyVideoAd");
        // Sent as soon as the Java call returns. Nothing here waits for any result from the ad.
        MessageCenter.DispatchMessage("WVContinueHighRisers", null);
    }

    private void OnExit()
    {
        Singleton<AudioManager>.Instance.PlayEffect("点击");
        SetContinueUI(_index, false);
        MessageCenter.DispatchMessage("WVExitHighRisers", null);
    }
}
