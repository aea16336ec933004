/*
 * Handles the ring-carving step. A "SelectIcon" message opens the carving object and activates
 * each icon whose name contains the chosen name. The last matching icon's SpriteRenderer is handed
 * to the HandlerCollider, and a finger hint is shown. A "FINISH_STEP" message stores the result
 * item in GameData and asks for the settlement effect.
 */
using UnityEngine;

public class RingCarvingMgr : MonoBehaviour
{
    #region Private Propertys
    [SerializeField] GameObject _goCarving;
    /// <summary>
    /// Its sr field is set to the renderer of the chosen icon, so this collider works on whichever
    /// icon was picked last.
    /// </summary>
    [SerializeField] HandlerCollider _handlerCol;
    [SerializeField] private GameObject[] _iconArr;//图标集合
    #endregion
    #region Unity Methods
    private void Awake()
    {
        // Added in Awake and removed in OnDestroy, so a destroyed manager gets no messages.
        MessageCenter.AddMsgListener("SelectIcon", OnSelectIcon);
        MessageCenter.AddMsgListener("FINISH_STEP", OnFinishStep);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("SelectIcon", OnSelectIcon);
        MessageCenter.RemoveMsgListener("FINISH_STEP", OnFinishStep);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// 步骤完成回调
    /// </summary>
    /// <param name="msgEntity"></param>
    private void OnFinishStep(MessageEntity msgEntity)
    {
        Debug.Log("完成雕刻戒指");
        // GameResultItem is written before "ShowEffect" is dispatched, so any listener that reacts
        // to the effect can already read the result.
        SingletonNormal<GameData>.Instance.GameResultItem = "展示戒指";
        MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("结算", true));
    }
    /// <summary>
    /// 图标被选中
    /// </summary>
    /// <param name="msgEntity"></param>
    void OnSelectIcon(MessageEntity msgEntity)
    {
        // The carving object is activated before the icon lookup, so it is open even when no icon
        // name matches.
        _goCarving.SetActive(true);
        //如果是按钮
        if (msgEntity.Key == "btnRole")
        {
            // For the "btnRole" key, the icon name comes from the first entry of the message
            // values, not from the key.
            LoadSelectIcon((string)msgEntity.Value[0]);
        }
        else
        {
            // Any other key has its first three characters dropped, so a key such as "btnX1"
            // selects icons whose names contain "X1".
            LoadSelectIcon(msgEntity.Key.Substring(3));
        }

    }

    private void LoadSelectIcon(string iconName)
    {
        for (int i = 0; i < _iconArr.Length; i++)
        {
            // Matching uses Contains, so one name can activate several icons. Icons that do not
            // match are left in their current state.
            if (_iconArr[i].name.Contains(iconName))
            {
                _iconArr[i].SetActive(true);
                // When several icons match, each match overwrites sr, so the last matching icon in
                // array order wins.
                _handlerCol.sr = _iconArr[i].GetComponent<SpriteRenderer>();
            }
        }
        ShowTips();
    }

    private void ShowTips()
    {
        // The finger hint uses fixed world positions and a 1.5 duration, so it does not follow the
        // position of the selected icon.
        Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(7f, -2.2f), new Vector2(1f, -2f), 1.5f);
    }
    #endregion
}
