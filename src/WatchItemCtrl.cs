/*
 * Builds on MoveToTarget_Base so that Target's sprite shows only while this item is held.
 * Releasing the item or entering a trigger hides it again. On start the item records its pose and
 * plays a shake.
 */
using DG.Tweening;
using UnityEngine;

public class WatchItemCtrl : MoveToTarget_Base
{
    /// <summary>
    /// base.Start is not called, so the fields are set here. The origin scale is always
    /// Vector3.one, whatever scale the item starts with.
    /// </summary>
    protected override void Start()
    {
        _originPos = transform.localPosition;
        _originScale = Vector3.one;
        _isCanMove = true;
        transform.DOShakeScale(0.5f, 0.8f, 10, 90, true);
    }

    protected override void OnMouseDown()
    {
        base.OnMouseDown();
        Target.GetComponent<SpriteRenderer>().enabled = true;
    }

    protected override void OnMouseUp()
    {
        base.OnMouseUp();
        Target.GetComponent<SpriteRenderer>().enabled = false;
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        Target.GetComponent<SpriteRenderer>().enabled = false;
    }
}
