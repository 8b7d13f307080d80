/*
 * Steps an Image through m_listSprites every m_fIntervalTime seconds, either wrapping round or
 * stopping on the last sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIImageAnim : MonoBehaviour
{
    public float            m_fIntervalTime	= 0.1f;
    public bool             m_bLoop;
    public List<Sprite>     m_listSprites		= new List<Sprite>();

    private float		    m_fCurrentTimer     = 0;
    private int		        m_nCurrentIndex     = 0;

    private Image           m_image             = null;

    void Start ()
    {
        m_image = gameObject.GetComponent<Image>();
        if(m_image == null)
        {
            Debug.LogError("Can not find Image Component!!");
        }

        m_fCurrentTimer = 0;
    }

    void Update ()
    {
        m_fCurrentTimer += Time.deltaTime;

        if(m_fCurrentTimer >= m_fIntervalTime)
        {
            // Subtracting rather than zeroing keeps leftover time, so frame timing does not drift;
            // at most one frame advances per Update.
            m_fCurrentTimer -= m_fIntervalTime;
            
            // The index advances before a sprite is set, so the first change shows index 1.
            m_nCurrentIndex++;
            if(m_bLoop == true)
            {
                m_nCurrentIndex %= m_listSprites.Count;    
                m_image.overrideSprite = m_listSprites[m_nCurrentIndex];
            }
            else
            {
                // Capping at Count stops further changes and leaves the last sprite shown.
                m_nCurrentIndex = Mathf.Min(m_nCurrentIndex, m_listSprites.Count);
                if (m_nCurrentIndex != m_listSprites.Count)
                {
                    m_image.overrideSprite = m_listSprites[m_nCurrentIndex];
                }      
            }
        }
    }
}
