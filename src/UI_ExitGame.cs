/*
 * Shows a persistent exit dialog when Escape is pressed outside the loading scene. It pauses time,
 * fits the canvas reference resolution to the screen orientation, loads localized images and shows
 * a random promoted game, whose button opens that app through UI_More. Close resumes time and
 * ExitGame quits the application. The promoted list is read from UIMoreGameConfig on first use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UI_ExitGame : Singleton<UI_ExitGame>
{
    public GameObject objExitUI;
    [SerializeField] private Image[] _imgs;

    private List<SpreadUINode> _spreadUIList;

    public List<SpreadUINode> SpreadUIList
    {
        get
        {
            // Reads the config only on first access and keeps that list from then on.
            if (_spreadUIList == null)
            {
                _spreadUIList = new List<SpreadUINode>();
                _spreadUIList = Singleton<UIMoreGameConfig>.Instance.SpreadUIList;
            }
            return _spreadUIList;
        }
    }

    [SerializeField] private Image _gameIcon;
    [SerializeField] private Button _btnGo;

    private UI_More _uiMore;
    private int _index;

    private void Awake()
    {
        // Only the instance that the Singleton accessor returns survives across scenes; any other
        // copy destroys itself.
        if (Singleton<UI_ExitGame>.Instance.gameObject != gameObject)
            Destroy(gameObject);
        else
            DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (_uiMore == null)
        {
            _uiMore = gameObject.AddComponent<UI_More>();
        }
        _btnGo.onClick.AddListener(() =>
        {
            // _index is read at click time, so the button opens the game last chosen by
            // SetGameIcon.
            _uiMore.GoToApp(SpreadUIList[_index].Packname);
        });
    }

    private void SetGameIcon()
    {
        // The integer Random.Range excludes Count, so any list index can be picked; the sprite
        // loads from Resources/Sprite/ using the node's Sprite name.
        _index = Random.Range(0, SpreadUIList.Count);
        _gameIcon.sprite = Resources.Load<Sprite>("Sprite/" + SpreadUIList[_index].Sprite);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "SceneLoading")
            {
                Show();
            }
        }
    }

    private void SetImg()
    {
        for (var i = 0; i < _imgs.Length; i++)
        {
            _imgs[i].sprite = LanguageLocalization.GetImg(_imgs[i].gameObject.name);
            _imgs[i].SetNativeSize();
        }
    }

    public void Show()
    {
        Singleton<UI_ShowAd>.Instance.HideNative();
        // Returns early while the dialog is already shown, so the icon is not picked again;
        // HideNative has still run.
        if (objExitUI.activeSelf) //ui已经显示的时候
            return;

        // Only LandscapeLeft counts as landscape; any other orientation, LandscapeRight included,
        // gets the portrait 1080×1920 reference.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        }
        else
        {
            GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
        }

        SetImg();
        Time.timeScale = 0f;
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        objExitUI.SetActive(true);

        SetGameIcon();
    }

    public void Close()
    {
        Time.timeScale = 1f;
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        objExitUI.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
