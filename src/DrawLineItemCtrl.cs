/*
 * Bobs an item with an endless yoyo tween, and PauseMove kills that tween and snaps the item back
 * to its parent's origin.
 */
using DG.Tweening;
using UnityEngine;

public class DrawLineItemCtrl : MonoBehaviour
{
    private Tweener _tweener;

    public void UpAndDown()
    {
        _tweener = transform.DOLocalMoveY(0.3f, 0.8f).SetLoops(-1, LoopType.Yoyo);
    }

    public void PauseMove()
    {
        _tweener.Kill(false);
        transform.localPosition = Vector3.zero;
    }
}
