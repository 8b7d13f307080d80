/*
 * Plays sounds and a single music track by audio-table ID. Each non-music sound is kept under an
 * increasing handle in m_dicAudioDatas, and the music track is kept in m_audioMusic. A clip loads
 * asynchronously on first use; once destroyed, the sound is pooled by its ID so a later PlayAudio
 * can reuse the inactive AudioSource. Update ages every entry, expires non-looping ones after
 * their table duration, and drives the timed music-volume dip started by ListenerVolume. Awake
 * restores the mute flags from PlayerPrefs, and the setters write them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioMgr : MonoBehaviour {
	private static AudioMgr m_instance;

	private bool m_bSoundMute;
	public bool SoundMute {
		get {
			return m_bSoundMute;
		}
		set {
			m_bSoundMute = value;

			// This reaches only tracked sounds; a pooled sound gets the flag again when PlayAudio
			// reuses it.
			foreach( var i in m_dicAudioDatas ) {
				i.Value.m_audio.mute = m_bSoundMute;
			}

			int nMute = m_bSoundMute ? 1 : 0;
			PlayerPrefs.SetInt( GameDefine.KEY_SET_SOUNDMUTE, nMute );
		}
	}

	private bool m_bMusicMute;
	public bool MusicMute {
		get {
			return m_bMusicMute;
		}
		set {
			m_bMusicMute = value;

			// With no music loaded the flag is only stored, and PlayAudio applies it when the next
			// music track loads.
			if( m_audioMusic != null ) {
				m_audioMusic.m_audio.mute = m_bMusicMute;
			}

			int nMute = m_bMusicMute ? 1 : 0;
			PlayerPrefs.SetInt( GameDefine.KEY_SET_MUSICMUTE, nMute );
		}
	}
	private float m_fVolume_Music = 1.0f;
	public float Volume_Music {
		get {
			return m_fVolume_Music;
		}
		set {
			m_fVolume_Music = value;
			if( m_audioMusic != null ) {
				m_audioMusic.m_audio.volume = m_fVolume_Music;
			}
		}
	}
	private float m_fVolume_Sound = 1.0f;
	public float Volume_Sound {
		get {
			return m_fVolume_Sound;
		}
		set {
			m_fVolume_Sound = value;
			foreach( var i in m_dicAudioDatas ) {
				// Only non-looping sounds follow this volume, so looping entries keep the volume
				// they were given.
				if( i.Value.m_audio != null && i.Value.m_audio.loop == false ) {
					i.Value.m_audio.volume = m_fVolume_Sound;
				}
			}
		}
	}
	/// <summary>
	/// Maps each handle to its active sound. Handles come from m_nIndex, which only increases.
	/// </summary>
	Dictionary<int, AudioData> m_dicAudioDatas = new Dictionary<int, AudioData>();
	private AudioData m_audioMusic;
	#region Fading
	private float m_fListenVolumeTime = 1f;
	private int m_nIndex;
	private bool m_bFading;
	private float m_fFadingTime;
	private float m_fFadingUpdateTime;
	private float m_fFadingSrcVolume = 1.0f;
	private float m_fFadingDesVolume;
	#endregion

	public static AudioMgr Instance() {
		return m_instance;
	}

	/// <summary>
	/// Inactive AudioData queued per audio-table ID, waiting for PlayAudio to reuse them.
	/// </summary>
	private Dictionary<int , Queue<AudioData>> m_dicPool = new Dictionary<int , Queue<AudioData>>();
	void Awake() {
		m_instance = this;
		int iMusicMute = PlayerPrefs.GetInt( GameDefine.KEY_SET_MUSICMUTE , 0 );
		// The fields are set directly because the setters would loop over sounds and write
		// PlayerPrefs again.
		m_bMusicMute = iMusicMute == 1;
		int iSoundMute = PlayerPrefs.GetInt( GameDefine.KEY_SET_SOUNDMUTE , 0 );
		m_bSoundMute = iSoundMute == 1;
	}

    public void Update() {
		foreach( var i in m_dicAudioDatas ) {
			i.Value.m_fAudioHasPlayLength += Time.deltaTime;
			// At most one sound expires per frame, and the loop breaks because DestroyAudio
			// removes from the dictionary being enumerated. Any other expired sounds are removed
			// on later frames.
			if( i.Value.m_bLoop == false && i.Value.m_fAudioHasPlayLength >= i.Value.m_fAudioLength ) {
				DestroyAudio( i.Key );
				break;
			}
		}

		if( m_audioMusic != null ) {
			m_audioMusic.m_fAudioHasPlayLength += Time.deltaTime;
			// Expired music is destroyed outright rather than pooled.
			if( m_audioMusic.m_bLoop == false && m_audioMusic.m_fAudioHasPlayLength >= m_audioMusic.m_fAudioLength ) {
				GameObject.Destroy( m_audioMusic.m_audio.gameObject );
				m_audioMusic = null;
			}
		}
		UpdateFading();
    }
    /// <summary>
    /// Example: music at 1 and ListenerVolume(0.2, 0.5, 3). Over the first 0.5 s the volume lerps
    /// from 1 to 0.2, then it holds between 0.5 s and 2.5 s. At 2.75 s the value is (2.75 - 3 +
    /// 0.5) / 0.5 = 0.5, which gives 0.6. After 3 s it is set back to 1 and fading stops.
    /// </summary>
    public void UpdateFading() {
		if( m_bFading ) {
			m_fFadingUpdateTime += Time.deltaTime;
			if( m_fFadingUpdateTime <= m_fFadingTime ) {
				Volume_Music = Mathf.Lerp( m_fFadingSrcVolume , m_fFadingDesVolume , m_fFadingUpdateTime / ( m_fFadingTime ) );
			} else if( m_fFadingUpdateTime >= m_fListenVolumeTime - m_fFadingTime ) {
				Volume_Music = Mathf.Lerp( m_fFadingDesVolume , m_fFadingSrcVolume , ( m_fFadingUpdateTime - m_fListenVolumeTime + m_fFadingTime ) / m_fFadingTime );
			} else {

			}
			if( m_fFadingUpdateTime > m_fListenVolumeTime ) {
				Volume_Music = m_fFadingSrcVolume;
				m_bFading = false;
			}
		}
    }
    /// <summary>
    /// Returns 0 for an ID missing from the table, otherwise a handle. When the clip must load, the
    /// handle is returned before loading finishes, so IsPlaying stays false until the callback
    /// registers it. A music track's handle is never registered at all, because the track replaces
    /// m_audioMusic instead.
    /// </summary>
    public int PlayAudio( int nID ) {
		Protoaudio protoAudio = Singleton<ProtoManager>.instance.ProtoAudioTable.get((short)nID);

        if (protoAudio == null)
        {
            return 0;
        }
		int nIndex = m_nIndex++;
		// A reused source keeps its clip and loop setting. A looping one takes the music volume,
		// and every reused one takes the sound mute flag.
		if( m_dicPool.ContainsKey( nID ) && m_dicPool[nID].Count > 0 ) {
            AudioData data = m_dicPool[nID].Dequeue();

			data.m_audio.gameObject.SetActive( true );
			data.m_audio.time = 0f;
			if( data.m_audio.loop ) {
				data.m_audio.volume = Volume_Music;
			} else {
				data.m_audio.volume = Volume_Sound;
			}
			data.m_audio.mute = SoundMute;
			data.m_fAudioHasPlayLength = 0f;
			data.m_audio.Play();
			m_dicAudioDatas.Add( nIndex , data );

			return nIndex;
		}
		AudioData newData = new AudioData();

		ResLoadMgr.Instance().LoadRes( protoAudio.audiores , BundleResType.BundleResType_Audio , ( BundleRes br ) => {
			AudioClip clip = Instantiate( br.m_resObj ) as AudioClip;
			GameObject go = new GameObject( protoAudio.audiores );
			go.transform.SetParent( transform );
			go.transform.position = Vector3.zero;
			newData.m_nID = nID;
			newData.m_audio = go.AddComponent<AudioSource>();
			newData.m_audio.clip = clip;
			newData.m_bLoop			= ( protoAudio.loop == 0 ) ? false : true;
			newData.m_bSelfDestroy = protoAudio.duringtime > 0f ? true : false;
			newData.m_fAudioHasPlayLength = 0f;
			newData.m_fAudioLength = protoAudio.duringtime;
            newData.m_audio.rolloffMode = AudioRolloffMode.Linear;
			if( protoAudio.music == 0 ) {
				newData.m_audio.mute = SoundMute;
				newData.m_audio.volume = Volume_Sound;
			} else {
				newData.m_audio.mute = MusicMute;
				newData.m_audio.volume = Volume_Music;
			}
			newData.m_audio.loop = newData.m_bLoop;
			newData.m_audio.spatialBlend = protoAudio.spatialblend;
			newData.m_audio.minDistance = protoAudio.mindistance;
			newData.m_audio.maxDistance = protoAudio.maxdistance;
			newData.m_audio.Play();
			if( protoAudio.music == 0 ) {
				m_dicAudioDatas.Add( nIndex , newData );
			} else {
				DestroyMusic();
				m_audioMusic = newData;
			}
		});

		return nIndex;
    }
    public void DestroyMusic() {
		if( m_audioMusic != null ) {
			GameObject.Destroy( m_audioMusic.m_audio.gameObject );
			m_audioMusic = null;
		}
    }
    /// <summary>
    /// The sound is deactivated and queued by its ID rather than destroyed. An unknown handle is
    /// ignored, so a second call with the same handle does nothing.
    /// </summary>
    public void DestroyAudio( int nIndex ) {
		if( m_dicAudioDatas.ContainsKey( nIndex ) ) {
			if( m_dicAudioDatas[nIndex].m_audio != null && m_dicAudioDatas[nIndex].m_audio.gameObject != null ) {
				if( !m_dicPool.ContainsKey( m_dicAudioDatas[nIndex].m_nID ) ) {
					m_dicPool.Add( m_dicAudioDatas[nIndex].m_nID , new Queue<AudioData>() );
				}
				m_dicAudioDatas[nIndex].m_audio.gameObject.SetActive( false );
				m_dicPool[m_dicAudioDatas[nIndex].m_nID].Enqueue( m_dicAudioDatas[nIndex] );
			}
			m_dicAudioDatas.Remove( nIndex );
		} else {
		}
    }
    /// <summary>
    /// True while the handle is tracked, that is after loading and before expiry or DestroyAudio.
    /// It does not check AudioSource.isPlaying.
    /// </summary>
    public bool IsPlaying( int nIndex ) {
		return m_dicAudioDatas.ContainsKey( nIndex );
    }
    /// <summary>
    /// Destroys the objects of active sounds and the music, but leaves the pooled entries in
    /// m_dicPool as they are.
    /// </summary>
    public void DestroyAll() {
		foreach( var i in m_dicAudioDatas ) {
			if( i.Value.m_audio != null ) {
				GameObject.Destroy( i.Value.m_audio.gameObject );
			}
		}
		m_dicAudioDatas.Clear();
		DestroyMusic();
    }
    /// <summary>
    /// fadeTime is the length of each ramp and allTime is the length of the whole dip, both in
    /// seconds of Time.deltaTime. The dip returns to whatever the music volume was at this call.
    /// </summary>
    public void ListenerVolume( float volume , float fadeTime , float allTime ) {
		m_fFadingUpdateTime = 0f;
		m_fFadingDesVolume = volume;
		m_fListenVolumeTime = allTime;
		m_fFadingTime = fadeTime;
		m_fFadingSrcVolume = Volume_Music;
		m_bFading = true;
    }
    // 开扩音器
    public void PowSpeaker() {
		// Raises the global listener volume to full, and after 5 seconds an eTimerType_InRoom
		// timer restores the earlier value.
		float fOldVolume = AudioListener.volume;
		AudioListener.volume = 1f;
		Timer.Instance().AddTimer( 5f , false , () => { AudioListener.volume = fOldVolume; } , eTimerType.eTimerType_InRoom );
    }

}
