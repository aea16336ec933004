/*
 * Runs the gold-digging HUD: a 30-second countdown, a gold counter from 0 and a rocket counter
 * from 10. GetItem messages from the hook add one gold for GoldBig or GoldSmall and one rocket for
 * GoldBox. The rocket button spends a rocket and sends UseTheRocket only when HookCtrl reports a
 * caught item that is not yet being collected. When time runs out, the physics step goes back to
 * 0.02 s and ShowEffect is sent with 制作戒指.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 黄金矿工时间UiMgr
/// </summary>
public class GoldDigUIMgr : MonoBehaviour
{
    [SerializeField]
    private Text _txtGold;

    [SerializeField]
    private Button _btnRocket;

    [SerializeField]
    private Text _txtRocket;

    [SerializeField]
    private Text _txtTime;

    [SerializeField]
    private HookCtrl _hookCtrl;

    private int _goldCount;

    private float _timer = 30;

    private int _rocketCount = 10;

    private void Awake()
    {
        MessageCenter.AddMsgListener("GetItem", OnGetItem);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("GetItem", OnGetItem);
    }

    private void OnGetItem(MessageEntity msgEntity)
    {
        switch (msgEntity.Key)
        {
            case "GoldBig":
                UpdateGoldUI();
                break;
            case "GoldSmall":
                UpdateGoldUI();
                break;
            case "GoldBox":
                UpdateRocketUI();
                break;
            default:
                break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _txtGold.text = _goldCount.ToString();
        _txtRocket.text = _rocketCount.ToString();
        _txtTime.text = _timer.ToString();

        _btnRocket.onClick.AddListener(OnBtnRocketClick);
    }

    // Update is called once per frame
    void Update()
    {
        // The end-of-round steps run on the frame that brings the timer to zero or below; once the
        // timer is negative this whole block is skipped.
        if (_timer >= 0)
        {
            _timer -= Time.deltaTime;
            // FloorToInt shows whole seconds, so 12.7 remaining displays as 12.
            _txtTime.text = Mathf.FloorToInt(_timer).ToString();
            if (_timer <= 0)
            {
                _txtTime.text = "0";

                Debug.Log("黄金矿工时间到");
                Time.fixedDeltaTime = 0.02f;

                Debug.Log("通关音效");
                AudioManager.Instance.PlayEffect("闪亮1", false);
                MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("制作戒指", false));
            }
        }
    }

    private void OnBtnRocketClick()
    {
        // The counter is checked before asking the hook, so an empty counter never reaches the
        // rocket message.
        if (_rocketCount <= 0)
        {
            return;
        }

        if (!_hookCtrl.IsCanUseRocket())
        {
            return;
        }

        _rocketCount--;
        _txtRocket.text = _rocketCount.ToString();

        MessageCenter.DispatchMessage("UseTheRocket", null);
    }

    private void UpdateGoldUI()
    {
        _goldCount++;
        _txtGold.text = _goldCount.ToString();
    }

    private void UpdateRocketUI()
    {
        _rocketCount++;
        _txtRocket.text = _rocketCount.ToString();
    }
}
