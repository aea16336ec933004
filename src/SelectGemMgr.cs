/*
 * Runs the find-the-damaged-gem stage. Start slides the tip panel in, fades each tip in 0.2 s
 * apart, closes the panel after 2 s and builds level 1. Every level holds exactly three bad gems,
 * and GemCtrl sends FinishOne for each bad gem clicked. The third FinishOne moves to the next
 * level after 1 s. Levels grow from 9 to 25 gems across five containers; after level 5 the win
 * animation plays and ShowEffect is sent with 制作项链.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DragonBones;
using System;

/// <summary>
/// 选择宝石Ui控制类
/// </summary>
public class SelectGemMgr : MonoBehaviour
{
    private string _goodPath;

    private string _badPath;

    [SerializeField]
    private GameObject _goTips;

    [SerializeField]
    private GameObject _goMask;

    [SerializeField]
    private GameObject _preItem;

    [SerializeField]
    private GameObject _goWin;

    [SerializeField]
    private GameObject _goPoint;

    [SerializeField]
    private GameObject[] _containers; 

    [SerializeField]
    private GameObject[] _tipsObj;

    private GameObject _curItem;

    private int _score;

    /// <summary>
    /// Starts at 1 because CloseTips builds level 1 directly; NextLevel increments before choosing
    /// the layout.
    /// </summary>
    private int _level = 1;

    /// <summary>
    /// 1-based positions of the bad gems in the current level; it must be cleared before each draw,
    /// because RandomBadItem only adds until the list holds three.
    /// </summary>
    private List<int> _numList = new List<int>();

    /// <summary>
    /// Every gem created, so NextLevel can destroy the previous level's gems.
    /// </summary>
    private List<GameObject> _gemList = new List<GameObject>();

    private UnityArmatureComponent _winBone;

    private void Awake()
    {
        MessageCenter.AddMsgListener("FinishOne", OnFinishOne);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FinishOne", OnFinishOne);
    }

    private void OnFinishOne(MessageEntity msgEntity)
    {
        // The score resets at once, while the level change waits 1 s.
        _score++;
        if (_score >= 3)
        {
            WaitToDoSomething.Instance.WaitForTimeToDo(1, () =>
            {
                NextLevel();

                Debug.Log("每一关胜利音效");
                AudioManager.Instance.PlayEffect("寒冷的胜利", false);
            });
            _score = 0;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _goodPath = "分辨宝石/好";
        _badPath = "分辨宝石/坏";

        _winBone = _goWin.GetComponent<UnityArmatureComponent>();
        _winBone.AddDBEventListener(EventObject.COMPLETE, OnWinBoneAnimComplete);


        ShowTipsUI();

        Debug.Log("分辨宝石提示音");
        VoiceManager.Instance.PlayVoices("找出损毁宝石");
    }

    private void ShowTipsUI()
    {
        _goMask.SetActive(true);
        _goTips.transform.DOMoveY(0.2f, 1f);

        WaitToDoSomething.Instance.WaitForTimeToDo(1f, () =>
        {
            StartCoroutine(ShowTips());
        });
    }

    /// <summary>
    /// Coroutine so each tip starts its fade and punch 0.2 s after the previous one.
    /// </summary>
    private IEnumerator ShowTips()
    {
        for (int i = 0; i < _tipsObj.Length; i++)
        {
            _tipsObj[i].GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);
            _tipsObj[i].transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f, 10, 1f);
            yield return new WaitForSeconds(0.2f);
        }

        WaitToDoSomething.Instance.WaitForTimeToDo(2f, () =>
        {
            CloseTips();
        });
    }

    private void CloseTips()
    {
        _goTips.transform.DOMoveY(11f, 1f);
        WaitToDoSomething.Instance.WaitForTimeToDo(1f, () =>
        {
            _goMask.SetActive(false);
            _goPoint.SetActive(true);
            CreateGem(9, 0);
        });
    }

    private void ShowWin()
    {
        _goWin.SetActive(true);
        // Plays Step once; its completion event hides the win object again.
        _goWin.GetComponent<UnityArmatureComponent>().animation.Play("Step", 1);

        Debug.Log("Win界面音效");
        AudioManager.Instance.PlayEffect("WIN界面", false);
    }

    private void OnWinBoneAnimComplete(string type, EventObject eventObject)
    {
        _goWin.SetActive(false);
    }

    private void NextLevel()
    {
        _numList.Clear();
        for (int i = 0; i < _gemList.Count; i++)
        {
            Destroy(_gemList[i]);
        }

        _level++;
        // Level 2 builds 12 gems in container 1, level 3 builds 16 in container 2, level 4 builds
        // 20 in container 3, and level 5 builds 25 in container 4.
        if (_level == 1)
        {
            CreateGem(9, 0);
        }
        else if (_level == 2)
        {
            CreateGem(12, 1);
        }
        else if (_level == 3)
        {
            CreateGem(16, 2);
        }
        else if (_level == 4)
        {
            CreateGem(20, 3);
        }
        else if (_level == 5)
        {
            CreateGem(25, 4);
        }
        else if (_level > 5)
        {
            ShowWin();

            Debug.Log("完成分辨宝石");
            MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("制作项链", false));
        }
    }

    //随机生成珠宝
    private void CreateGem(int gemCount, int conIndex)
    {
        // Bad positions are drawn first. Integer Random.Range excludes its upper bound, so sprites
        // come from 好1–好5 or 坏1–坏5.
        RandomBadItem(gemCount);
        for (int i = 0; i < gemCount; i++)
        {
            int goodIndex = UnityEngine.Random.Range(1, 6);
            int badIndex = UnityEngine.Random.Range(1, 6);

            int index = i + 1;

            _curItem = Instantiate(_preItem);
            _curItem.transform.SetParent(_containers[conIndex].transform);
            _curItem.transform.localScale = Vector3.one;

            UnityEngine.Transform gemTrans = _curItem.transform.GetChild(0);
            // For example, picks {2, 7, 9} in a 9-gem level make the 2nd, 7th and 9th gems bad.
            if (index == _numList[0] || index == _numList[1] || index == _numList[2])
            {
                gemTrans.GetComponent<Image>().sprite = Resources.Load<Sprite>(_badPath + badIndex);
                _curItem.GetComponent<GemCtrl>().IsBadGem = true;
            }
            else
            {
                gemTrans.GetComponent<Image>().sprite = Resources.Load<Sprite>(_goodPath + goodIndex);
            }
            gemTrans.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f, 10, 1f);

            _gemList.Add(_curItem);
        }
    }

    //随机出3个需要点击的物体
    private void RandomBadItem(int count)
    {
        // Range(1, count + 1) yields 1..count; repeats are dropped and drawn again until three
        // distinct picks exist, so count must be at least 3.
        do
        {
            int pick = UnityEngine.Random.Range(1, count + 1);
            if (!_numList.Contains(pick))
            {
                _numList.Add(pick);
            }
        }
        while (_numList.Count < 3);
    }
}
