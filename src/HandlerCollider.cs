/*
 * Implements an erase step. Each ItemCol trigger that touches this collider counts down stainCount
 * and is hidden. When the count reaches zero, the sprite fades in from transparent over about one
 * second, and then FINISH_STEP and the postFinished message are sent.
 */
using UnityEngine;

public class HandlerCollider : MonoBehaviour {
	public int stainCount;
	public SpriteRenderer sr;
	private bool brushOver = false;
	public bool DestroyOnOver;
	public GameObject DestroyObj;
	public string AudioEffect;
	public ParticleSystem TargetPs;

	public string postFinished = string.Empty;

	private void Start()
	{
		sr.material.color = new Color(1, 1, 1, 0);
	}

	private void Update()
	{
		if (brushOver)
		{
			Color color = sr.material.color;
			color.a += Time.deltaTime;
			sr.material.color = color;
			// Clearing brushOver here keeps the messages from being sent again; an empty
			// postFinished is ignored by DispatchMessage.
			if(color.a >= 1)
			{
				brushOver = false;
				if (DestroyOnOver)
				{
					Destroy(DestroyObj,1);
				}
				MessageCenter.DispatchMessage("FINISH_STEP", null);
				MessageCenter.DispatchMessage(postFinished, null);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.tag == "ItemCol")
		{
			stainCount--;
			collision.gameObject.SetActive(false);
			if(stainCount <= 0)
			{
				brushOver = true;
				Debug.Log("完成橡皮擦功能");
				if (Singleton<Finger_Tips>.Instance != null)
				{
					Singleton<Finger_Tips>.Instance.CloseFinger();
				}
			}
			if (!string.IsNullOrEmpty(AudioEffect))
			{
				Debug.Log("橡皮擦功能对应音效");
				Singleton<AudioManager>.Instance.PlayEffect(AudioEffect, false);
			}
			if(TargetPs != null)
			{
				TargetPs.Play();
			}
		}
	}
}
