// Part of the engine stand-in (stubs/UnityEngine): Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                OnEnabledChanged();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }

        internal virtual void OnEnabledChanged() { }
    }
}
