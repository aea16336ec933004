/*
 * Fills every active object tagged HasGemGrid with a random gem prefab and reports their count
 * through "GetLevelGemCount". DrawLineCtrl uses that count as its success threshold. Each
 * "FinishOne" activates the next of _levels and fills its grids 1.5 s later. The message after the
 * last level dispatches "ShowEffect" instead. Start shows a finger hint and a voice prompt for the
 * first level.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class DrawLineMgr : MonoBehaviour
{
    [SerializeField] GameObject[] _preGems;
    [SerializeField] GameObject[] _levels;
    [SerializeField] private GameObject _goTips;

    private GameObject[] _targetGems;
    private int _index;

    private GameObject[] _theOrderGems;

    private void Awake()
    {
        MessageCenter.AddMsgListener("FinishOne", OnFinishOne);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FinishOne", OnFinishOne);
    }

    void Start()
    {
        CreateGems();
        Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(-1.3f, -1f), new Vector2(3f, -1f), 1.5f, true);
        Debug.Log("一笔画提示音");
        VoiceManager.Instance.PlayVoices("一笔画");
    }

    void OnFinishOne(MessageEntity msgEntity)
    {
        // _index grows on every message. With 2 levels, the first two messages open levels 0 and
        // 1, and the third, or any later one, dispatches ShowEffect.
        if (_index < _levels.Length)
        {
            _levels[_index].SetActive(true);
            // FindGameObjectsWithTag only returns active objects, so gems are created after
            // SetActive has run.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1.5f, () => { CreateGems(); });
        }
        else
        {
            Debug.Log("完成一笔画线关卡");
            MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("制作头饰", false));
        }

        _index++;
    }

    void CreateGems()
    {
        _targetGems = GameObject.FindGameObjectsWithTag("HasGemGrid");
        for (int i = 0; i < _targetGems.Length; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so any prefab index may be
            // picked.
            int rand = Random.Range(0, _preGems.Length);
            var go = Instantiate(_preGems[rand]);
            go.transform.SetParent(_targetGems[i].transform);
            go.transform.localPosition = Vector3.zero;
        }

        MessageCenter.DispatchMessage("GetLevelGemCount", new MessageEntity(null, _targetGems.Length));
    }

    void ShowLevelTips()
    {
        // GetSiblingIndex gives the position within each gem grid's own parent, and that is the
        // order used here.
        _theOrderGems = _targetGems.OrderBy(g => g.transform.GetSiblingIndex()).ToArray();
        for (int i = 0; i < _theOrderGems.Length; i++)
        {
            Debug.Log(_theOrderGems[i].name);
        }

        StartCoroutine(SetLevelTips());
    }

    /// <summary>
    /// Each step puts _goTips back on the first gem and moves it to the next one over 0.3 s, so the
    /// hint runs from gem 0 to each other gem in turn.
    /// </summary>
    IEnumerator SetLevelTips()
    {
        for (int i = 1; i < _theOrderGems.Length; i++)
        {
            _goTips.transform.position = _theOrderGems[0].transform.position;
            _goTips.transform.DOMove(_theOrderGems[i].transform.position, 0.3f);
            yield return new WaitForSeconds(0.3f);
        }
    }
}
