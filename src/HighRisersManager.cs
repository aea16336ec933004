/*
 * Acts as the scene-wide hub for a vertical climbing level. At Start it finds the background, UI
 * and player components by scene object name, and it then forwards calls from other scripts to
 * them. It subscribes to two message-center events, continue and exit after a failure, and removes
 * both subscriptions when destroyed. SetReturn counts failures to choose between offering a video
 * continue and showing the failure screen. NextLevel sets the background sprite, decoration
 * objects, height limit, drop settings and player speed for each level index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HighRisersManager : MonoBehaviour
{
    public static HighRisersManager Instance;
    private HighRisersBG _bg;
    private HighRisersUI _ui;
    private HighRisersPlayer _player;
    private int _watchvideocontinue;//看视频继续
    [SerializeField] private GameObject[] _bj;//背景
    [SerializeField] private Sprite[] _bgSprites;//背景图片
    private int _levelindex;//当前关卡
    private int _maxhigh = 50;//最大高度
    private bool _isnextUI = true;//是否可以下一关界面

    private void Awake()
    {
        // Assigned in Awake so other scripts can reach the manager through Instance before any
        // Start runs.
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.Portrait;

        _bg = GameObject.Find("BG").GetComponent<HighRisersBG>();
        _ui = GameObject.Find("Canvas").GetComponent<HighRisersUI>();
        _player = GameObject.Find("Player").GetComponent<HighRisersPlayer>();

        // Time scale is global in Unity and survives scene loads, so it is reset here in case an
        // earlier pause left it at 0.
        Time.timeScale = 1;

        MessageCenter.AddMsgListener("WVContinueHighRisers", WVContinueHighRisers);
        MessageCenter.AddMsgListener("WVExitHighRisers", WVExitHighRisers);
    }
    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("WVContinueHighRisers", WVContinueHighRisers);
        MessageCenter.RemoveMsgListener("WVExitHighRisers", WVExitHighRisers);
    }
    private void WVContinueHighRisers(MessageEntity msgEntity)
    {
        Continue();
    }
    private void WVExitHighRisers(MessageEntity msgEntity)
    {
        SetReturn();
    }

    /// <summary>
    /// With a video continue available, the first failure brings the counter to 1 and opens the
    /// continue UI, and the next failure makes it 2 and shows the failure screen. Without a video
    /// continue, adding 2 skips the offer on the first failure.
    /// </summary>
    public void SetReturn()
    {
        if (WatchVideoContinue.IsWatchVideo)//如果可以看视频继续
        {
            _watchvideocontinue++;
        }
        else
        {
            _watchvideocontinue += 2;
        }
        if (_watchvideocontinue == 1)
        {
            WatchVideoContinue.Instance.SetContinueUI(0, true);
        }
        else
        {
            Singleton<AudioManager>.Instance.PlayEffect("失败界面");
            _ui.SetReturnUI();
        }
    }

    public void Continue()
    {
        _player.Continue();
    }

    public void Delivery(Vector3 playerpos, int x)
    {
        _bg.Delivery(playerpos, x);
    }

    public void AddBGLength(float playerY)
    {
        _bg.AddLength(true, playerY);
    }

    public void SetHighText(float high)
    {
        _ui.SetHighTextUI(high);
    }

    public void SetNext()
    {
        // The flag makes the next-level UI and success sound fire once, even when SetNext is
        // called repeatedly.
        if (_isnextUI)
        {
            _isnextUI = false;
            _ui.SetNextUI();
            Singleton<AudioManager>.Instance.PlayEffect("成功界面");
        }
    }

    public void NextLevel(int index)
    {
        PromptingHand1.Instance.OnTipsPlay();
        _levelindex = index;
        // _bj[0] holds the main background. Each level below also turns on its own pair of _bj
        // entries, so index must be a valid position in _bgSprites.
        _bj[0].GetComponent<SpriteRenderer>().sprite = _bgSprites[index];
        switch (index)
        {
            case 0:
                _bj[1].SetActive(true);
                _bj[2].SetActive(true);
                _maxhigh = 50;//最大高度
                // The end point and the drop limit are both 1.5 times the height limit. For level
                // 1 that is 100 * 1.5 = 150.
                _bg.SetEnd(_maxhigh * 1.5f);
                _player.SetDrop(false, 0, _maxhigh * 1.5f);
                _player.SetPlayerSpeed(5);
                break;
            case 1:
                _bj[3].SetActive(true);
                _bj[4].SetActive(true);
                _maxhigh = 100;//最大高度
                _bg.SetEnd(_maxhigh * 1.5f);
                _bg.SetFault(true);
                _player.SetDrop(true, 9, _maxhigh * 1.5f);
                _player.SetPlayerSpeed(6);
                break;
            case 2:
                _bj[5].SetActive(true);
                _bj[6].SetActive(true);
                _maxhigh = 150;//最大高度
                _bg.SetEnd(_maxhigh * 1.5f);
                _bg.SetFault(true);
                _player.SetDrop(true, 7, _maxhigh * 1.5f);
                _player.SetPlayerSpeed(7);
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
