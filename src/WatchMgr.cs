/*
 * Runs the watch-building sequence by counting "FinishOne" messages. At set counts it reveals the
 * next part and plays a voice prompt. From the tenth message on it closes the cover, plays a click
 * animation and shows the finished watch. Then it stores the result item name for the result scene
 * and sends a ShowEffect message.
 */
using DG.Tweening;
using UnityEngine;

public class WatchMgr : MonoBehaviour
{
    [SerializeField]
    private GameObject _goFront;
    [SerializeField]
    private GameObject _goZhiZhen;
    [SerializeField]
    private GameObject _goGun;
    [SerializeField]
    private GameObject _goBack;
    [SerializeField]
    private GameObject _goGaiZi;
    [SerializeField]
    private GameObject _goClick;
    [SerializeField]
    private GameObject _goDisplay;
    private int _count;

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the listener lives exactly as long as
        // this object.
        MessageCenter.AddMsgListener("FinishOne", OnFinishOne);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("FinishOne", OnFinishOne);
    }

    private void Start()
    {
        Debug.Log("手表数字安装提示音");
        VoiceManager.Instance.PlayVoices("安装手表数字");
    }

    private void OnFinishOne(MessageEntity msgEntity)
    {
        // The count only increases; counts 1 to 3, 5, 8 and 9 trigger nothing.
        _count++;

        if (_count == 4)
        {
            _goZhiZhen.SetActive(true);
        }
        else if (_count == 6)
        {
            // The sixth part shows _goGun and plays its voice prompt.
            _goGun.SetActive(true);

            Debug.Log("喷夜光漆提示音");
            VoiceManager.Instance.PlayVoices("荧光枪");
        }
        else if (_count == 7)
        {
            // After the seventh part and a two-second pause, the front view is swapped for the
            // back view.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f, () =>
            {
                _goFront.SetActive(false);
                _goBack.SetActive(true);

                Debug.Log("安装齿轮提示音");
                VoiceManager.Instance.PlayVoices("装上齿轮");
            });
        }
        else if (_count >= 10)
        {
            // The check is ten or more, so any later "FinishOne" replays this ending and schedules
            // it again.
            _goGaiZi.SetActive(true);
            _goGaiZi.transform.DOLocalMove(Vector3.zero, 1f);

            // The click animation appears at one second. It is hidden at two seconds, when the
            // display is shown.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () =>
            {
                _goClick.SetActive(true);
                _goClick.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("Click", 1);
            });
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f, () =>
            {
                _goBack.SetActive(false);
                _goClick.SetActive(false);
                _goDisplay.SetActive(true);

                Debug.Log("完成制作手表");

                // GameResultMgr reads this name to load the result sprite, so it must match a
                // sprite in that folder.
                SingletonNormal<GameData>.Instance.GameResultItem = "展示手表";
                MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("结算", true));
            });
        }
    }
}
