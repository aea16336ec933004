/*
 * Handles a click on one gem button. A bad gem plays a sound and its first child is reparented to
 * the object tagged GemPoint. That child shrinks, flies there and plays its particles, then it is
 * destroyed and a FinishOne message is sent. A good gem only plays a different sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 选择宝石控制类
/// </summary>
public class GemCtrl : MonoBehaviour
{
    public bool IsBadGem = false;

    private Button _btnGem;

    private Transform _gemTrans;

    private void Start()
    {
        _btnGem = GetComponent<Button>();

        _btnGem.onClick.AddListener(OnBtnGemClick);
    }

    private void OnBtnGemClick()
    {
        if (IsBadGem)
        {
            Debug.Log("点击到坏的珠宝的音效");
            AudioManager.Instance.PlayEffect("点击音效2", false);

            _gemTrans = transform.GetChild(0);
            GameObject goPoint = GameObject.FindGameObjectWithTag("GemPoint");
            _gemTrans.SetParent(goPoint.transform);
            _gemTrans.DOScale(0.5f, 1f);
            // The move lasts 0.5 s and the scale lasts 1 s, so the child is destroyed after its
            // flight, before it has shrunk all the way to half size.
            _gemTrans.DOMove(goPoint.transform.position, 0.5f).onComplete = OnGemMoveComplete;
            _gemTrans.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            Debug.Log("点击到好的珠宝的音效");
            AudioManager.Instance.PlayEffect("时间到", false);
        }
    }

    private void OnGemMoveComplete()
    {
        Destroy(_gemTrans.gameObject);
        MessageCenter.DispatchMessage("FinishOne", null);
    }
}
