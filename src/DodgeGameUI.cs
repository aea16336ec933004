/*
 * Runs the dodge game's level flow. A level button starts any level up to the passed count. Each
 * level is a fresh copy of its prefab with its own countdown from _times, and reaching zero calls
 * that level's Victory. SetAgainUI stops the countdown and time, and the again button restarts the
 * same level. SetnextUI raises the passed count and shows the next screen. Its button starts the
 * following level, or after the last level goes back to the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class DodgeGameUI : MonoBehaviour
{
    [SerializeField] private GameObject _levelList;//关卡列表
    [SerializeField] private Button[] _levelBtns;
    [SerializeField] private GameObject[] _levels;//关卡
    [SerializeField] private float[] _times;//坚持时间
    [SerializeField] private GameObject _againUI;//失败UI
    [SerializeField] private Image _againImg;
    [SerializeField] private Sprite[] _againSprites;
    [SerializeField] private Button _againBtn;
    [SerializeField] private GameObject _nextUI;//下个关卡UI
    [SerializeField] private Button _nextBtn;

    private GameObject _level;
    private int _index;
    private int _passLevel;//已过关数
    private float _time;
    private bool _isPlay = false;

    void Start()
    {
        for (int i = 0; i < _levelBtns.Length; i++)
        {
            // Each listener gets its own copy of i; without the copy every button would get the
            // loop's final value.
            int index = i;
            _levelBtns[i].onClick.AddListener(() => OnLevel(index));
        }
        _againBtn.onClick.AddListener(() => StartLevel(_index));
        _nextBtn.onClick.AddListener(OnNext);
    }

    void Update()
    {
        if (_isPlay)
        {
            _time -= Time.deltaTime;
            if (_time <= 0)
            {
                _isPlay = false;
                _level.GetComponent<DodgeGameLevel>().Victory();
            }
        }
    }

    private void OnLevel(int index)
    {
        // Levels past the passed count are locked, so _passLevel 1 allows indices 0 and 1; any
        // other click calls Suo on the list instead.
        if (index > _passLevel)
        {
            _levelList.GetComponent<DodgeGameScrollRect>().Suo();
            return;
        }
        _levelList.SetActive(false);
        StartLevel(index);
    }

    private void OnNext()
    {
        if (_index + 1 < _levels.Length)
        {
            StartLevel(_index + 1);
        }
        else
        {
            Destroy(_level);
            _nextUI.SetActive(false);
            _levelList.SetActive(true);
        }
    }

    private void StartLevel(int index)
    {
        // Time is restored first because SetAgainUI sets it to 0, then the previous level copy is
        // removed.
        Time.timeScale = 1f;
        Destroy(_level);
        _againUI.SetActive(false);
        _nextUI.SetActive(false);

        _index = index;
        _time = _times[index];
        _isPlay = true;
        _level = Instantiate(_levels[index]);
        _level.SetActive(true);
        // Only levels 1 and 2 get SetSpecies with their index, so those two prefabs must carry
        // DodgeGameLevel2.
        if (index == 1 || index == 2)
        {
            _level.GetComponent<DodgeGameLevel2>().SetSpecies(index);
        }
    }

    public void SetAgainUI(int code)
    {
        _isPlay = false;
        Time.timeScale = 0f;
        // Code 1 or 2 picks _againSprites[0] or [1].
        _againImg.sprite = _againSprites[code - 1];
        _againUI.SetActive(true);
    }

    public void SetnextUI()
    {
        // Max stops a replay of an earlier level from lowering the count: finishing index 0 with 3
        // passed leaves 3.
        _passLevel = Mathf.Max(_passLevel, _index + 1);
        _nextUI.SetActive(true);
    }
}
