// Part of the engine stand-in (stubs/UnityEngine): AudioClip, AudioSource, AudioListener and
// AudioRolloffMode. Nothing is heard; a source "plays" for its clip's length in simulated time.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_clip;
        [SerializeField] bool m_mute;
        [SerializeField] float m_volume = 1f;
        [SerializeField] bool m_loop;
        [SerializeField] AudioRolloffMode m_rolloffMode = AudioRolloffMode.Logarithmic;
        [SerializeField] float m_spatialBlend;
        [SerializeField] float m_minDistance = 1f;
        [SerializeField] float m_maxDistance = 500f;
        bool m_playing;
        float m_startTime; // unscaled time at which time 0 of the clip played
        float m_startAt;   // clip time that the next Play starts from

        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        public bool mute { get { return m_mute; } set { m_mute = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public AudioRolloffMode rolloffMode { get { return m_rolloffMode; } set { m_rolloffMode = value; } }
        public float spatialBlend { get { return m_spatialBlend; } set { m_spatialBlend = Mathf.Clamp01(value); } }
        public float minDistance { get { return m_minDistance; } set { m_minDistance = value; } }
        public float maxDistance { get { return m_maxDistance; } set { m_maxDistance = value; } }

        public bool isPlaying
        {
            get
            {
                // Playback ends on the clock here: the flag is cleared when it is read after the
                // clip's length in unscaled time has passed, and a null clip counts as ended at
                // once; in Unity the audio system itself decides when the clip has finished.
                if (m_playing && !m_loop && (m_clip == null || Time.unscaledTime - m_startTime >= m_clip.length))
                    m_playing = false;
                return m_playing;
            }
        }

        public float time
        {
            get
            {
                if (!isPlaying) return m_startAt;
                float t = Time.unscaledTime - m_startTime;
                return m_clip != null && m_clip.length > 0f ? t % m_clip.length : t;
            }
            set
            {
                m_startAt = value;
                m_startTime = Time.unscaledTime - value;
            }
        }

        public void Play()
        {
            if (m_clip == null) return;
            m_playing = true;
            m_startTime = Time.unscaledTime - m_startAt;
            m_startAt = 0f;
        }

        public void Stop()
        {
            m_playing = false;
            m_startAt = 0f;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
