/*
 * Counts "FinishOne" messages to build a pendant. The third activates _pendants2. From the sixth
 * on, FinishPendant hides the pendant's sprite and, 1 s later, shows the necklace matching
 * GameData.Necklace. It then shrinks the pendant to 0.6 and moves it into place, and when that
 * tween ends it dispatches "ShowEffect".
 */
using DG.Tweening;
using UnityEngine;

public class PendantMgr : MonoBehaviour
{
    [SerializeField] private GameObject _pendants2;
    [SerializeField] private GameObject _goPendant;
    [SerializeField] private GameObject[] _necklaces;

    private int _count;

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
        _count++;
        if (_count == 3) _pendants2.SetActive(true);
        // The check is >= 6, so a seventh or later message runs FinishPendant again.
        if (_count >= 6) FinishPendant();
    }

    private void FinishPendant()
    {
        _goPendant.GetComponent<SpriteRenderer>().enabled = false;
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () =>
        {
            // Any value other than the two listed strings, null included, selects the third
            // necklace.
            if (SingletonNormal<GameData>.Instance.Necklace == "项链白")
                _necklaces[0].SetActive(true);
            else if (SingletonNormal<GameData>.Instance.Necklace == "项链粉")
                _necklaces[1].SetActive(true);
            else
                _necklaces[2].SetActive(true);

            _goPendant.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 1f);
            _goPendant.transform.DOMove(new Vector3(-0.75f, -2.56f), 1f).onComplete = OnMoveComplete;
        });
    }

    private void OnMoveComplete()
    {
        Debug.Log("完成拼吊坠");
        MessageCenter.DispatchMessage("ShowEffect", new MessageEntity("结算", true));
    }
}
