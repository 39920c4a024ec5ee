/*
 * Helpers that select a UI object through the event system and attach callbacks to an EventTrigger
 * by event type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

public static class GUIExtensions {
    /// <summary>
    /// Builds a fresh BaseEventData from the given event system and passes it along with the
    /// selection change.
    /// </summary>
    public static void SetSelected(this EventSystem eventSystem, MonoBehaviour selected) {
		BaseEventData data = new BaseEventData(eventSystem);
        eventSystem.SetSelectedGameObject(selected.gameObject, data);
    }

    public static void SetSelected(this EventSystem eventSystem, GameObject selected) {
        BaseEventData data = new BaseEventData(eventSystem);
        eventSystem.SetSelectedGameObject(selected, data);
    }

    public static void AddListener(this EventTrigger eventTrigger, EventTriggerType type, UnityAction<BaseEventData> action) {
        // The serialized trigger list may be null on a new component, so it is created before it
        // is searched.
        if (eventTrigger.triggers == null) eventTrigger.triggers = new List<EventTrigger.Entry>();
        
        EventTrigger.Entry entry = eventTrigger.triggers.Find(delegate(EventTrigger.Entry e) {
            return e.eventID == type;
        });
        
        // Keeps one entry per event type, so a second call for the same type adds another listener
        // to the existing callback rather than a duplicate entry.
        if (entry == null) {
            entry = new EventTrigger.Entry();
            entry.eventID = type;
            entry.callback = new EventTrigger.TriggerEvent();
            eventTrigger.triggers.Add(entry);
        }
        entry.callback.AddListener(action);
    }
}
