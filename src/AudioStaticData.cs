/*
 * Plain record of one audio entry's resource name, looping, spatial and duration settings.
 */
using UnityEngine;

public class AudioStaticData{
  
  public int    m_nID;
  public string m_strRes;
  public bool   m_bIsLoop;
  public float  m_fSpatialBlend;
  public float  m_fMinDistance;
  public float  m_fMaxDistance;
  public float m_fDuringTime;

}
