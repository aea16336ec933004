/*
 * Plays a DragonBones gem-breaking animation that only advances while a collider tagged ItemCol
 * overlaps the gem. Every 2 s of overlap moves on to the next Step clip, and the current clip is
 * scrubbed by _timer / 2. Leaving the overlap pauses progress without losing it. After Step4 it
 * plays "After", slides to x = -15, dispatches "FinishOne" and destroys itself.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class GemAnimCtrl : MonoBehaviour
{
    private UnityArmatureComponent _bone;
    private float _timer;
    private int _index = 1;
    private bool _isCol;

    void Start()
    {
        _bone = GetComponent<UnityArmatureComponent>();
    }

    void Update()
    {
        if (_isCol)
        {
            _timer += Time.deltaTime;
            if (_timer >= 2f)
            {
                _index++;
                _timer = 0f;
                //*播放一次
                Debug.Log("宝石碎开音效");
                Singleton<AudioManager>.Instance.PlayEffect("挖1");
            }

            // _index goes from 1 to 5 after 4 × 2 s = 8 s of overlap. The sound plays at each of
            // the four changes, and Step5 is never shown.
            if (_index >= 5)
            {
                FinishAnim();
                return;
            }

            _bone.animation.GotoAndStopByProgress("Step" + _index, _timer / 2f);
        }
    }

    void FinishAnim()
    {
        // Disabling the component stops Update, so FinishAnim runs only once.
        enabled = false;
        _bone.animation.Play("After", 1);
        transform.DOMoveX(-15f, 1f).onComplete = OnMoveComplete;
    }

    void OnMoveComplete()
    {
        MessageCenter.DispatchMessage("FinishOne");
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "ItemCol")
        {
            _isCol = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "ItemCol")
        {
            _isCol = false;
        }
    }
}
