// Part of the engine stand-in (stubs/UnityEngine): InputField. Setting text truncates it to
// characterLimit and raises onValueChanged; StandIn.Type / StandIn.EndEdit raise onEndEdit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value) return;
                value = value ?? "";
                // Apart from the limit the text is stored as given, unlike Unity, which also drops
                // null characters and, for a single-line field (its default), newlines and tabs.
                m_Text = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
                m_OnValueChanged.Invoke(m_Text);
            }
        }
    }
}
