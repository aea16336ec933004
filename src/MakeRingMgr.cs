/*
 * Drives the ring-making step through two messages on MessageCenter. After sewing finishes, the
 * sewing object is hidden and, one second later, the gold-pouring object is shown with a voice
 * prompt. Each "FinishOne" message, sent by GoldBottomCtrl when a pour completes, is turned into a
 * "ShowEffect" request for the carving step.
 */
using UnityEngine;

public class MakeRingMgr : MonoBehaviour
{
    #region Private Propertys
    [SerializeField] GameObject _goSewing;
    [SerializeField] GameObject _goDropWater;
    #endregion
    #region Unity Methods
    private void Awake()
    {
        // Listeners are paired with removals in OnDestroy so that a destroyed manager is never
        // called through MessageCenter.
        MessageCenter.AddMsgListener("FinishSewing", OnFinishSewing);
        MessageCenter.AddMsgListener("FinishOne", OnFinishOne);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FinishSewing", OnFinishSewing);
        MessageCenter.RemoveMsgListener("FinishOne", OnFinishOne);
    }

    void Start()
    {
        //此时有提示音，是制作戒指游戏开始
        Debug.Log("制作戒指提示音");
        VoiceManager.Instance.PlayVoices("激光枪");
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// 某个位置倒金水完成回调
    /// </summary>
    /// <param name="msgEntity"></param>
    void OnFinishOne(MessageEntity msgEntity)
    {
        Debug.Log("完成倒黄金水");
        // The false flag in this MessageEntity separates this transition from the final one:
        // RingCarvingMgr sends "ShowEffect" with true.
        MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("雕刻戒指",false));
    }

    /// <summary>
    /// 缝纫完成回调
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnFinishSewing(MessageEntity msgEntity)
    {
        _goSewing.SetActive(false);
        // The one-second gap keeps the sewing object hidden for a moment before the pouring object
        // appears. The voice prompt plays inside the delayed callback, so it lines up with the
        // object appearing.
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () =>
        {
            _goDropWater.SetActive(true);
            //语音提示
            Debug.Log("倒黄金水提示音");
            VoiceManager.Instance.PlayVoices("倒金水");
        });
    }
    #endregion
}
