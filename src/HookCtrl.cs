/*
 * Runs the claw as a state machine stepped in FixedUpdate. It swings about _point, drops on a
 * click that is not on UI, and turns upward when its trigger hits anything. On getting back to
 * where it dropped, it hands the caught item to the HUD through a GetItem message. Caught objects
 * are parented to the hook, and each tag sets the rise speed. A UseTheRocket message fires a
 * rocket at the held item and restores the default rise speed. _curItem, _isHasItem and _isGetItem
 * together decide when catches, rockets and new drops are allowed.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 抓物钩子控制类
/// </summary>
public class HookCtrl : MonoBehaviour
{
    //准备发射的枚举
    private enum HookState
    {
        Idle,
        Swing,
        Down,
        Up,
    }

    /// <summary>
    /// The two ends the LineRenderer is drawn between; they are read again on each physics step.
    /// </summary>
    public GameObject LinePoint1;

    public GameObject LinePoint2;

    [SerializeField]
    private GameObject _point;

    [SerializeField]
    private GameObject _itemPoint;

    [SerializeField]
    private GameObject _preRocket;

    [SerializeField]
    private GameObject _preRocketPs;

    public float DownSpeed = 7;

    /// <summary>
    /// Default rise speed, used after a wall hit and after a rocket; CatchItem replaces _upSpeed
    /// with a value per tag.
    /// </summary>
    private float _originUpSpeed = 7;

    private float _upSpeed;

    //当前的状态
    private HookState hookState = HookState.Swing;

    //摆动方向
    private float _dir = 1;

    //摆动范围校验
    private bool _isDown;

    //角度
    private float _angleZ;

    private LineRenderer _line;

    private Vector3 _originPos;

    /// <summary>
    /// Set only by CatchItem; a destroyed object compares equal to null in Unity, which is what
    /// makes IsCanUseRocket and OnUseTheRocket refuse once the item is gone.
    /// </summary>
    [HideInInspector]
    public GameObject _curItem;

    /// <summary>
    /// True from a catch until GetItem runs; it makes the trigger ignore further objects brushed on
    /// the way up.
    /// </summary>
    private bool _isHasItem;

    private float _delayTime;

    /// <summary>
    /// True while a returned item is being collected; it blocks rockets until the delayed switch
    /// back to Swing.
    /// </summary>
    private bool _isGetItem;

    private void Awake()
    {
        MessageCenter.AddMsgListener("UseTheRocket", OnUseTheRocket);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("UseTheRocket", OnUseTheRocket);
    }

    // Start is called before the first frame update
    void Start()
    {
        _line = GetComponent<LineRenderer>();
        _upSpeed = _originUpSpeed;

        Tips_Touch.Instance.ShowFinger(Vector2.zero, 0f);
    }

    void FixedUpdate()
    {
        //根据状态开始工作
        switch (hookState)
        {
            case HookState.Idle:

                break;

            //摆动
            case HookState.Swing:
                UpdateSwing();
                break;

            //下
            case HookState.Down:
                UpdateDown();
                break;

            //上
            case HookState.Up:
                UpdateUp();
                break;

            default:
                break;
        }

        // With the 1 ms step set by GoldDigMgr, FixedUpdate runs many times in one frame, and
        // GetMouseButtonDown stays true for that whole frame; the switch to Down keeps the later
        // steps from entering this block again.
        if (hookState == HookState.Swing && Input.GetMouseButtonDown(0))
        {
            //点击UI return
            if (CheckClickUIObj.CheckIsClickUIObj())
            {
                // Returning here also skips the line update for this step.
                return;
            }

            // Saved as the local position that UpdateUp rises back to.
            _originPos = transform.localPosition;
            hookState = HookState.Down;

            Tips_Touch.Instance.Close();

            Debug.Log("钩子往下音效");
            AudioManager.Instance.PlayEffect("机械链子", false);
        }

        _line.SetPosition(0, LinePoint1.transform.position);
        _line.SetPosition(1, LinePoint2.transform.position);
    }

    private void OnUseTheRocket(MessageEntity msgEntity)
    {
        // No rocket without a caught item, or while the item is being collected.
        if (_curItem == null)
        {
            return;
        }

        if (_isGetItem)
        {
            return;
        }

        // The rocket is parented to the hook, starts at _point facing down, and flies to the item
        // in 0.8 s; RocketCtrl destroys what it touches and itself.
        GameObject goRocket = Instantiate(_preRocket);
        goRocket.transform.SetParent(transform);
        goRocket.transform.position = _point.transform.position;
        goRocket.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        goRocket.transform.DOMove(_curItem.transform.position, 0.8f);

        // At the 0.4 s midpoint the explosion plays at the hook and the rise speed returns to 7,
        // faster than any per-tag speed (at most 5).
        WaitToDoSomething.Instance.WaitForTimeToDo(0.4f, () =>
        {
            Debug.Log("火箭爆炸音效");
            AudioManager.Instance.PlayEffect("炸碎石头", false);
            GameObject psRocket = Instantiate(_preRocketPs);
            psRocket.transform.position = transform.position;
            psRocket.GetComponent<ParticleSystem>().Play();

            _upSpeed = _originUpSpeed;
        });

        Tips_Touch.Instance.Close();
    }

    //摆动
    private void UpdateSwing()
    {
        // Turns 100 degrees per second; eulerAngles.z lies in 0..360, so 280 means -80 and the
        // swing runs between 70 and -80. At the 1 ms step each call turns 0.1 degree, well inside
        // the 1-degree window.
        transform.RotateAround(_point.transform.localPosition, new Vector3(0, 0, _dir), Time.deltaTime * 100f);

        _angleZ = transform.eulerAngles.z;

        if (Mathf.Abs(_angleZ - 70) < 1)
        {
            _dir = -1;
            Debug.Log("钩子摆动音效");
            AudioManager.Instance.PlayEffect("快速摆动", false);
        }
        else if (Mathf.Abs(_angleZ - 280) < 1)
        {
            _dir = 1;
            Debug.Log("钩子摆动音效");
            AudioManager.Instance.PlayEffect("快速摆动", false);
        }
    }

    //下
    private void UpdateDown()
    {
        // Translate works in local space, so the hook travels along the direction it pointed when
        // clicked.
        transform.Translate(Vector3.down * Time.deltaTime * DownSpeed);
    }

    // 上
    private void UpdateUp()
    {
        transform.Translate(Vector3.up * Time.deltaTime * _upSpeed);

        // At speed 7 with 1 ms steps the hook moves 0.007 units per step, so it cannot pass
        // through the 0.05-unit window without stopping.
        if (Vector3.Distance(_originPos, transform.localPosition) < 0.05f)
        {
            GetItem();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // While an item is held, later overlaps are ignored.
        if (_isHasItem)
        {
            return;
        }

        Debug.Log("停止钩子下落音效");
        AudioManager.Instance.StopEffect("机械链子");

        switch (collision.tag)
        {
            // A wall sends the hook back empty at default speed; an unknown tag also turns it
            // upward but keeps the last _upSpeed.
            case "Wall":
                _isHasItem = false;
                _upSpeed = _originUpSpeed;
                break;
            case "GoldBig":
                CatchItem(collision, 1);

                Debug.Log("夹到黄金音效");
                AudioManager.Instance.PlayEffect("夹住金属", false);
                break;
            case "GoldSmall":
                CatchItem(collision, 1.5f);

                Debug.Log("夹到黄金音效");
                AudioManager.Instance.PlayEffect("夹住金属", false);
                break;
            case "StoneBig":
                CatchItem(collision, 0.5f);
                Tips_Touch.Instance.ShowFinger(new Vector2(3f, 4.5f), 0f);

                Debug.Log("夹到石头音效");
                AudioManager.Instance.PlayEffect("石头敲击", false);
                break;
            case "StoneSmall":
                CatchItem(collision, 1.3f);
                Tips_Touch.Instance.ShowFinger(new Vector2(3f, 4.5f), 0f);

                Debug.Log("夹到石头音效");
                AudioManager.Instance.PlayEffect("石头敲击", false);
                break;
            case "GoldBox":
                // A box rises at a random speed between 0.5 and 5.
                CatchItem(collision, Random.Range(0.5f, 5f));

                Debug.Log("夹到箱子音效");
                AudioManager.Instance.PlayEffect("夹到木箱", false);
                break;
            default:
                break;
        }

        // Every hit that gets past the first check turns the hook upward, walls included.
        hookState = HookState.Up;
    }

    /// <summary>
    /// Parents the object to the hook at _itemPoint's local position so it rides up with it; the
    /// rope sound loops until GetItem stops it.
    /// </summary>
    private void CatchItem(Collider2D collision, float upSpeed)
    {
        _curItem = collision.gameObject;
        _upSpeed = upSpeed;

        collision.transform.SetParent(this.transform);
        collision.transform.localPosition = _itemPoint.transform.localPosition;

        _isHasItem = true;

        Debug.Log("拉回东西音效");
        AudioManager.Instance.PlayEffect("绳子", true);
    }

    /// <summary>
    /// Called every physics step while the hook is at its origin; leaving the Up state ends the
    /// calls.
    /// </summary>
    private void GetItem()
    {
        Debug.Log("停止拉回东西音效");
        AudioManager.Instance.StopEffect("绳子");

        _isGetItem = true;

        // With an item, the hook idles for _delayTime before swinging: 0.8 s for gold or stone, 3
        // s for a box. Empty, it swings again at once.
        if (_isHasItem && _curItem != null)
        {
            hookState = HookState.Idle;

            if (_curItem.tag == "GoldBig" || _curItem.tag == "GoldSmall")
            {
                _delayTime = 0.8f;

                // Gold flies to (-3, 4) in 0.5 s, and OnMoveComplete destroys it.
                _curItem.transform.DOMove(new Vector3(-3f, 4, 0), 0.5f).onComplete = OnMoveComplete;
                _curItem.GetComponentInChildren<ParticleSystem>().Play();
            }
            else if (_curItem.tag.Contains("Stone"))
            {
                Destroy(_curItem, 0.5f);
                _delayTime = 0.8f;
            }
            else if (_curItem.tag.Contains("GoldBox"))
            {
                _curItem.GetComponent<GoldBoxCtrl>().Open();
                _delayTime = 3;
            }

            // The tag is sent as the key, which GoldDigUIMgr counts; a tag matching none of the
            // branches keeps the previous _delayTime.
            MessageCenter.DispatchMessage("GetItem", new MessageEntity(_curItem.tag));

            WaitToDoSomething.Instance.WaitForTimeToDo(_delayTime, () =>
            {
                hookState = HookState.Swing;
                _isGetItem = false;
            });
        }
        else
        {
            hookState = HookState.Swing;
            _isGetItem = false;
        }

        _isHasItem = false;

        Tips_Touch.Instance.Close();
    }

    private void OnMoveComplete()
    {
        Destroy(_curItem);
    }

    /// <summary>
    /// True only while a caught object still exists and is not being collected.
    /// </summary>
    public bool IsCanUseRocket()
    {
        return _curItem != null && !_isGetItem;
    }
}
