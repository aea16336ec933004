/*
 * Attaches to a UI GameObject and forwards EventSystem pointer and selection callbacks to public
 * delegate fields. Each callback passes the GameObject itself rather than the event data. Callers
 * fetch the component with Get and assign handlers, and each override invokes its delegate only
 * when one is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{
	public delegate void VoidDelegate (GameObject go);
	public VoidDelegate onClick;
	public VoidDelegate onDown;
	public VoidDelegate onEnter;
	public VoidDelegate onExit;
	public VoidDelegate onUp;
	public VoidDelegate onSelect;
	public VoidDelegate onUpdateSelect;

	/// <summary>
	/// Reuses an existing listener or adds one, so repeated Get calls share one set of delegates,
	/// and assigning with = replaces an earlier handler.
	/// </summary>
	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null) listener = go.AddComponent<EventTriggerListener>();
		return listener;
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null) onClick(gameObject);
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		if (onDown != null) onDown(gameObject);
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		if (onEnter != null) onEnter(gameObject);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		if (onExit != null) onExit(gameObject);
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		if (onUp != null) onUp(gameObject);
	}

	public override void OnSelect(BaseEventData eventBaseData)
	{
		if (onSelect != null) onSelect(gameObject);
	}

	public override void OnUpdateSelected(BaseEventData eventBaseData)
	{
		if (onUpdateSelect != null) onUpdateSelect(gameObject);
	}

}
