/*
 * Playback state that AudioMgr uses to track, expire and pool one AudioSource.
 */
using UnityEngine;

public class AudioData{
  public int     m_nID;
  public bool    m_bSelfDestroy;
  public bool    m_bLoop;
  public AudioSource m_audio;

  public float   m_fAudioHasPlayLength;
  public float   m_fAudioLength;
}
