/*
 * Activates the entries of _gemArr one per "FinishOne" message. After the array is used up, every
 * further message dispatches "ShowEffect".
 */
using UnityEngine;

public class LazerGunMgr : MonoBehaviour
{
    [SerializeField] GameObject[] _gemArr;
    private int _index;

    private void Awake()
    {
        MessageCenter.AddMsgListener("FinishOne", OnFinishOne);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FinishOne", OnFinishOne);
    }

    private void Start()
    {
        Debug.Log("分割宝石提示音");
        VoiceManager.Instance.PlayVoices("分割宝石");
    }

    void OnFinishOne(MessageEntity msgEntity)
    {
        // With 3 gems, messages one to three activate them, and the fourth or any later one
        // dispatches ShowEffect.
        if (_index < _gemArr.Length)
        {
            _gemArr[_index].SetActive(true);
            _index++;
        }
        else
        {
            Debug.Log("完成切割宝石");
            MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("涂抹钻石", false));
        }
    }
}
