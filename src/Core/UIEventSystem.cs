using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Game.Core
{
    /// <summary>
    /// Event trigger on a UI object; like every EventTrigger it also takes the object's drag
    /// events, which is why drag handlers are forwarded by hand to a ScrollRect.
    /// </summary>
    public class UIEventSystem : EventTrigger
    {
        public static UIEventSystem Get(GameObject go)
        {
            UIEventSystem eventSystem = go.GetComponent<UIEventSystem>();
            if (eventSystem == null)
            {
                eventSystem = go.AddComponent<UIEventSystem>();
            }
            return eventSystem;
        }

        public void AddEventListener(EventTriggerType type, UnityAction<BaseEventData> action)
        {
            Entry entry = new Entry();
            entry.eventID = type;
            entry.callback.AddListener(action);
            triggers.Add(entry);
        }
    }
}
