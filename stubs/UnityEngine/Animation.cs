// Part of the engine stand-in (stubs/UnityEngine): Animator, Animation and AnimationState. Nothing
// moves; they remember what was played and the values set on the states.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        internal string m_state;

        public void Play(string stateName) { m_state = stateName; }
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        internal string m_playing;

        public bool Play() { return true; }

        public bool Play(string animation)
        {
            m_playing = animation;
            return true;
        }

        // Every name has a (blank) state, so missing art never stops the code.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState(name);
                return s;
            }
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(string name) { this.name = name; }

        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return 0f; } }
    }
}
