/*
 * Runs the bead-stringing machine. A SelectNecklace message picks the rope sprite, the pendant
 * prefab and GameData's result item. After 1 s the rope slides to y = 3 over 2 s, two pendants are
 * placed on it and clicks are unlocked. Each click on the machine plays Work, lowers the rope by
 * one and adds a pendant. _isFreeze blocks clicks until the animation completes. The tenth click
 * sends ShowEffect with 拼吊坠, and later clicks are ignored.
 */
using UnityEngine;
using DragonBones;
using DG.Tweening;

/// <summary>
/// 穿项链机器
/// </summary>
public class NecklaceMakeCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject _goRope;

    [SerializeField]
    private GameObject[] _preGos;

    private UnityArmatureComponent _bone;

    private string _curNecklace;

    private GameObject _curPreItem;

    private GameObject _curItem;

    private int _count;

    private float _ropePosY = 3f;

    private float _itemPosY = -2.5f;

    /// <summary>
    /// Starts true so clicks do nothing until the rope is in place; each click sets it again.
    /// </summary>
    private bool _isFreeze = true;

    private void Awake()
    {
        MessageCenter.AddMsgListener("SelectNecklace", OnSelectNecklace);
    }
    
    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("SelectNecklace", OnSelectNecklace);
    }

    // Start is called before the first frame update
    void Start()
    {
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _bone.AddDBEventListener(EventObject.COMPLETE, OnBoneAnimFinish);
    }

    /// <summary>
    /// Completion of any armature animation unfreezes the machine.
    /// </summary>
    private void OnBoneAnimFinish(string type, EventObject eventObject)
    {
        _isFreeze = false;
        Debug.Log("停止机器运行音效");
        AudioManager.Instance.StopEffect("齿轮声音");
    }

    private void OnSelectNecklace(MessageEntity msgEntity)
    {
        _curNecklace = msgEntity.Key;

        SetItem();

        WaitToDoSomething.Instance.WaitForTimeToDo(1f, () => 
        {
            TheRopeDown(_ropePosY, 2f);
        });
    }


    private void OnMouseDown()
    {
        if (CheckClickUIObj.CheckIsClickUIObj())
            return;

        if (_isFreeze)
        {
            return;
        }

        if (_count >= 10)
        {
            return;
        }

        Debug.Log("按下穿珠机的音效");
        AudioManager.Instance.PlayEffect("点击音效2", false);

        Tips_Touch.Instance.Close();

        _bone.animation.Play("Work", 1);
        Debug.Log("机器运行的音效");
        AudioManager.Instance.PlayEffect("齿轮声音", false);

        TheRopeDown(1f);
        CreateItemOnRope();

        _isFreeze = true;
    }

    private void SetItem()
    {
        // Key 项链白 uses prefab 0 and the white rope; 项链粉 uses prefab 1; any other key uses prefab
        // 2. Both of the latter share the pink-gold rope sprite.
        if (_curNecklace == "项链白")
        {
            _curNecklace = "制作项链/绳子白";
            _curPreItem = _preGos[0];
            GameData.Instance.GameResultItem = "吊坠白";
        }
        else
        {
            bool isPink = _curNecklace == "项链粉";
            _curNecklace = "制作项链/绳子粉金";
            if (isPink)
            {
                _curPreItem = _preGos[1];
                GameData.Instance.GameResultItem = "吊坠粉";
            }
            else
            {
                _curPreItem = _preGos[2];
                GameData.Instance.GameResultItem = "吊坠金";
            }
        }

        _goRope.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_curNecklace);
    }

    /// <summary>
    /// This overload moves to an absolute local Y, then unlocks the machine and places the first
    /// two pendants.
    /// </summary>
    private void TheRopeDown(float startPos, float time)
    {
        _goRope.transform.DOLocalMoveY(startPos, time).onComplete = OnMoveStartPosComplete;
    }

    private void OnMoveStartPosComplete()
    {
        _isFreeze = false;

        Tips_Touch.Instance.ShowFinger(new Vector2(1f, 2f), 0f);

        InitItemOnRope();
    }
    
    //一开始在绳子上放两个项链吊坠
    private void InitItemOnRope()
    {
        // The two starting pendants sit at local y -4.5 and -3.5; clicked ones continue from
        // _itemPosY = -2.5 with the same 1-unit spacing.
        float posY = -4.5f;
        for (int i = 0; i < 2; i++)
        {
            GameObject goItem = Instantiate(_curPreItem);
            goItem.transform.SetParent(_goRope.transform);
            goItem.transform.localPosition = new Vector3(0, posY, 0);
            posY += 1f;
        }
    }

    //绳子往下
    private void TheRopeDown(float time)
    {
        // Each click lowers the rope target by 1 in one second (3, 2, 1 and so on), matching the
        // 1-unit rise of each new pendant's local y.
        _ropePosY -= 1f;
        _goRope.transform.DOLocalMoveY(_ropePosY, time);
    }

    //在绳子上生成吊坠
    private void CreateItemOnRope()
    {
        _curItem = Instantiate(_curPreItem);
        _curItem.transform.SetParent(_goRope.transform);
        _curItem.transform.localPosition = new Vector3(0, _itemPosY, 0);
        _itemPosY += 1;
        _count++;

        // _count counts only clicked pendants, not the two starting ones.
        if (_count >= 10)
        {
            Debug.Log("穿珠子完成");
            MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("拼吊坠", false));
        }
    }
}
