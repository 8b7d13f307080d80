// Part of the engine stand-in (stubs/UnityEngine): ScrollRect, holding its scroll position; setting it
// raises onValueChanged, and so does each drag step, also past the end. Nothing is laid out, so the content fits its view.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 m_Dragged;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                if (m_NormalizedPosition == value) return;
                m_NormalizedPosition = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_Dragged = Vector2.zero;
        }

        // The drag moves the content; as Unity reckons a content that fits its view, content moved up
        // or left shows its end (y 0, x 1), moved down or right its start.
        public virtual void OnDrag(PointerEventData eventData)
        {
            m_Dragged += eventData.delta;
            m_NormalizedPosition = new Vector2(m_Dragged.x == 0f ? m_NormalizedPosition.x : m_Dragged.x < 0f ? 1f : 0f,
                m_Dragged.y == 0f ? m_NormalizedPosition.y : m_Dragged.y > 0f ? 0f : 1f);
            m_OnValueChanged.Invoke(m_NormalizedPosition);
        }
    }
}
