/*
 * Makes an item draggable; on release it tweens back home, with its collider off until the tween
 * ends. Touching one of Targets locks dragging and snaps the item to that target plus Offset. It
 * then plays a clip, starts particles and sound after PsDelayTime, and after DelayTime FinishOne
 * returns it home and plays the restoring clip. The steps are virtual so subclasses can replace
 * them.
 */
using DG.Tweening;
using UnityEngine;

public class ItemCtrlBase : MonoBehaviour {
	public GameObject[] Targets;
	public float DelayTime;
	public float PsDelayTime;
	public string AudioEffect;
	public string FailAE;
	public Vector3 Offset;
	protected Vector3 _originPos;
	protected bool _isCanMove;
	protected Animation _anim;
	protected ParticleSystem _ps;
	protected bool IsFail = false;

	protected virtual void Start()
	{
		_originPos = transform.localPosition;
		_isCanMove = true;
		_anim = transform.GetComponent<Animation>();
		_ps = GetComponentInChildren<ParticleSystem>();
	}

	protected virtual void OnMouseDrag()
	{
		if (!_isCanMove)
			return;
		Vector3 v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(v3.x,v3.y,0);
	}

	protected virtual void OnMouseUp()
	{
		if (!_isCanMove)
			return;
		transform.DOLocalMove(_originPos, 0.3f).onComplete = OnMoveOriginPosComplete;
		// Disabling the collider during the return tween stops triggers firing on the way home;
		// OnMoveOriginPosComplete turns it back on.
		transform.GetComponent<Collider2D>().enabled = false;
	}

	private void OnMoveOriginPosComplete()
	{
		transform.GetComponent<Collider2D>().enabled = true;
		IsFail = false;
	}

	/// <summary>
	/// A matching entry in Targets ends the search, so IsFail is true only when no entry matches.
	/// </summary>
	protected virtual void OnTriggerEnter2D(Collider2D collision)
	{
		
		for (int i = 0; i < Targets.Length; i++)
		{
			if (collision.gameObject == Targets[i])
			{
				// Both colliders go off so the target cannot trigger this again while the delayed
				// callbacks are pending; this class re-enables only the item's own collider.
				Targets[i].GetComponent<Collider2D>().enabled = false;
				GetComponent<Collider2D>().enabled = false;
				_anim.Play("倒东西");
				SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(PsDelayTime, () =>
				{
					_ps.Play();
					Debug.Log("ItemCtrlBase派生类音效");
					Singleton<AudioManager>.Instance.PlayEffect(AudioEffect, false);
				});
				_isCanMove = false;
				transform.position = collision.transform.position + Offset;
				SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(DelayTime, () =>
				{
					FinishOne();
				});
				if (Singleton<Finger_Tips>.Instance != null)
				{
					Singleton<Finger_Tips>.Instance.CloseFinger();
				}
				IsFail = false;
				break;
			}
			else
			{
				IsFail = true;
			}
		}
	}
	
	protected virtual void FinishOne()
	{
		transform.DOLocalMove(_originPos, 0.5f).onComplete = OnMoveOriginPosComplete;
		_isCanMove = true;
		_anim.Play("倒东西还原");
	}
}
