// Part of the engine stand-in (stubs/UnityEngine): MonoBehaviour, the base of the game's scripts.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;       // Awake has run
        internal bool m_enableCalled; // OnEnable has run and OnDisable not since: active and enabled
        internal bool m_started;      // Start has run

        // The object became active in the scene: Awake once, then OnEnable if enabled.
        internal void BecameLive()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Engine.s_behaviours.Add(this);
                Engine.Send(this, "Awake");
                if (m_destroyed || !m_gameObject.m_live) return;
            }
            if (m_Enabled && !m_enableCalled)
            {
                m_enableCalled = true;
                Engine.Send(this, "OnEnable");
            }
        }

        // The object left the scene or was deactivated: OnDisable, and its coroutines stop.
        internal void BecameDead()
        {
            if (m_enableCalled)
            {
                m_enableCalled = false;
                Engine.Send(this, "OnDisable");
            }
            Engine.StopCoroutines(this, null, null, null);
        }

        internal override void OnEnabledChanged()
        {
            if (!m_awoken || m_destroyed || !m_gameObject.m_live) return;
            if (m_Enabled && !m_enableCalled)
            {
                m_enableCalled = true;
                Engine.Send(this, "OnEnable");
            }
            else if (!m_Enabled && m_enableCalled)
            {
                m_enableCalled = false;
                Engine.Send(this, "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value); }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName, null, null); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) Engine.StopCoroutines(this, null, routine, null); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutines(this, null, null, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null, null, null); }
    }
}
