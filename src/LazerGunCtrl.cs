/*
 * A draggable tool. Pressing plays a looping "Work" animation, zooms the camera to size 4.3 and
 * starts a sound. Dragging follows the mouse at z = 0. Releasing tweens the tool back to its local
 * start, plays "Static" once, restores size 5.3 and stops the sound.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class LazerGunCtrl : MonoBehaviour
{
    private Vector3 _originPos;
    private bool _isCanMove;
    private UnityArmatureComponent _bone;

    void Start()
    {
        _originPos = transform.localPosition;
        _isCanMove = true;
        _bone = GetComponentInChildren<UnityArmatureComponent>();
    }

    void OnMouseDown()
    {
        _bone.animation.Play("Work", -1);
        Camera.main.DOOrthoSize(4.3f, 0.6f);
        Debug.Log("激光枪的音效");
        Singleton<AudioManager>.Instance.PlayEffect("机械震动");
    }

    protected virtual void OnMouseDrag()
    {
        if (!_isCanMove) return;
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(pos.x, pos.y, 0);
    }

    protected virtual void OnMouseUp()
    {
        if (!_isCanMove) return;
        transform.DOLocalMove(_originPos, 0.3f).onComplete = OnMoveOriginPosComplete;
        // Mouse events need the collider, so disabling it for the 0.3 s return stops the tool from
        // being grabbed in mid-tween. OnMoveOriginPosComplete turns it back on.
        transform.GetComponent<Collider2D>().enabled = false;
        _bone.animation.Play("Static", 1);
        Camera.main.DOOrthoSize(5.3f, 0.6f);
        Debug.Log("停止激光枪的音效");
        Singleton<AudioManager>.Instance.StopEffect("机械震动");
    }

    void OnMoveOriginPosComplete()
    {
        transform.GetComponent<Collider2D>().enabled = true;
    }
}
