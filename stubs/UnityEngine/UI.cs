// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// only what the game's scripts call. Nothing is drawn; the host prints the texts and fills.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float m_fill = 1f;
        public float fillAmount { get { return m_fill; } set { m_fill = Math.Max(0f, Math.Min(1f, value)); } }
        /// <summary>
        /// Does nothing in this stub, whereas Unity resizes the RectTransform to the sprite's own
        /// pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        /// <summary>
        /// This stub counts ten units for each character, whatever the font or size, unlike Unity,
        /// which measures the laid-out text.
        /// </summary>
        public float preferredWidth { get { return text.Length * 10f; } }
    }

    public class Button : Behaviour { }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown, PointerUp }

    public class BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(BaseEventData eventData) { Run(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(BaseEventData eventData) { Run(EventTriggerType.PointerUp, eventData); }

        void Run(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == id)
                    e.callback.Invoke(eventData);
        }
    }
}
