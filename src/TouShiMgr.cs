/*
 * Start shows a rotating-finger hint and a voice prompt. "FINISH_STEP" activates _goGem with a
 * second prompt. Each "FinishOne" activates the next entry of _gemArr. The message after the last
 * entry stores "展示头饰" as GameData.GameResultItem and dispatches "ShowEffect".
 */
using UnityEngine;

public class TouShiMgr : MonoBehaviour
{
    [SerializeField] GameObject _goGem;
    [SerializeField] GameObject[] _gemArr;
    private int _index;

    private void Awake()
    {
        MessageCenter.AddMsgListener("FINISH_STEP", OnFinishStep);
        MessageCenter.AddMsgListener("FinishOne", OnFinishOne);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FINISH_STEP", OnFinishStep);
        MessageCenter.RemoveMsgListener("FinishOne", OnFinishOne);
    }

    void Start()
    {
        Singleton<Finger_Tips>.Instance.ShowRotateFinger(new Vector2(-1.75f, -2.3f));
        Debug.Log("涂抹钻石提示音");
        VoiceManager.Instance.PlayVoices("抹碎钻");
    }

    void OnFinishStep(MessageEntity msgEntity)
    {
        _goGem.SetActive(true);
        Debug.Log("安装宝石提示音");
        VoiceManager.Instance.PlayVoices("安装宝石");
    }

    void OnFinishOne(MessageEntity msgEntity)
    {
        // _index grows on every message. With N gems, message N + 1 and any later one take the
        // else branch.
        if (_index < _gemArr.Length)
        {
            _gemArr[_index].SetActive(true);
        }
        else
        {
            Debug.Log("完成拼头饰");
            SingletonNormal<GameData>.Instance.GameResultItem = "展示头饰";
            MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("结算", true));
        }

        _index++;
    }
}
