/*
 * Lets code subscribe to pointer down and up on a UI object: Get fetches or adds the listener, and
 * the two overrides pass the object to the assigned delegate.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes pointer down and up on its object to delegates that take the object.
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onDown;
    public VoidDelegate onUp;

    /// <summary>
    /// Reuses an existing listener, so repeated Gets share one; assigning onDown or onUp replaces
    /// the earlier delegate.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // With no delegate set, the press is ignored.
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}
