/*
 * Lets the player drag an item onto a single Target. While the item is dragged it draws above
 * other sprites and an optional finger hint shows; releasing it tweens it home. Touching Target
 * reparents it under Target, pulses its scale while it slides to Offset, and then broadcasts
 * FinishOne.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 拖放类
/// </summary>
public class MoveToTarget_Base : MonoBehaviour {
	public GameObject Target;
	public string AudioEffect;
	public string FailAE;
	public Vector3 Offset;
	public bool IsHideTips;
	protected Vector3 _originPos, _originScale;
	protected bool _isCanMove = false;
	protected SpriteRenderer _curSp;
	protected bool _isFail = false;

	protected virtual void Start()
	{
		_originPos = transform.localPosition;
		_originScale = transform.localScale;
		_isCanMove = true;
		transform.DOShakeScale(0.5f, 0.8f, 10, 90, true);
	}

	protected virtual void OnMouseDown()
	{
		if (!IsHideTips)
		{
			// The hint runs from the item to half a unit below Target.
			Singleton<Finger_Tips>.Instance.ShowFinger(transform.position, Target.transform.position + new Vector3(0, -0.5f, 0), 1.5f, true);
		}
		if (!_isCanMove)
			return;
		_curSp = transform.GetComponent<SpriteRenderer>();
		// Adding 10 to sortingOrder draws the dragged sprite above its neighbours; OnMouseUp
		// lowers it again, or OnDoScaleComplete does when a drop on Target has already stopped
		// movement.
		if (_curSp != null)
			_curSp.sortingOrder += 10;
	}

	protected virtual void OnMouseDrag()
	{
		if (_isCanMove)
		{
			Vector3 v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(v3.x, v3.y, 0);
			// The hint closes once the item is more than 2 units from its stored start position.
			if (!IsHideTips && Vector3.Distance(transform.position, _originPos) > 2)
			{
				Singleton<Finger_Tips>.Instance.CloseFinger();
				
			}
		}
	}

	protected virtual void OnMouseUp()
	{
		if (!_isCanMove)
			return;
		if (_isCanMove)
		{
			transform.DOLocalMove(_originPos, 0.3f).onComplete = OnMoveOriginPosComplete;
			transform.GetComponent<Collider2D>().enabled = false;
			if (!IsHideTips)
			{
				Singleton<Finger_Tips>.Instance.CloseFinger();
			}
		}
		if (_curSp != null)
			_curSp.sortingOrder -= 10;
	}

	protected virtual void OnMoveOriginPosComplete()
	{
		transform.GetComponent<Collider2D>().enabled = true;
		_isFail = false;
	}

	protected virtual void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject == Target)
		{
			Debug.Log("MoveToTarget_Base派生类音效");
			Singleton<AudioManager>.Instance.PlayEffect(AudioEffect, false);
			// Reparenting makes Offset a position local to Target, and clearing _isCanMove ends
			// dragging and makes OnMouseUp skip its return tween.
			transform.SetParent(Target.transform);
			transform.DOScale(_originScale + new Vector3(0.2f, 0.2f, 0.2f), 0.2f).onComplete = OnDoScaleComplete;
			transform.DOLocalMove(Offset, 0.2f);
			_isCanMove = false;
			if (Singleton<Finger_Tips>.Instance != null)
			{
				Singleton<Finger_Tips>.Instance.CloseFinger();
			}
			_isFail = false;
		}
		else
		{
			_isFail = true;
		}
	}

	protected virtual void OnDoScaleComplete()
	{
		if (_curSp != null)
			_curSp.sortingOrder -= 10;
		transform.DOScale(_originScale, 0.2f);
		// Tells FinishOne listeners that a drop finished; no entity is sent.
		MessageCenter.DispatchMessage("FinishOne", null);
	}
}
