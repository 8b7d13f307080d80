/*
 * Makes a button repeat while it is held. Pointer down tints the image with the pressed colour and
 * fires onTrigger once. While pressed, FixedUpdate adds fixed time and fires again each time the
 * total reaches OnceActionTime. Pointer up, pointer exit, enable and disable all release the
 * button, and the Pressed setter restores the colour and clears the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>  
/// 名字：PressButton
/// 描述：按钮按下事件
/// 创建时间：2016年02月29日  
/// </summary>

public class PressButton : MonoBehaviour, IPointerUpHandler, IDragHandler, IPointerDownHandler, IPointerExitHandler
{
    /// <summary>
    /// Tint applied to the Image while the button is held.
    /// </summary>
    public Color m_colPressedColor = Color.white;
    /// <summary>
    /// Taken from the Image in Awake and restored on release.
    /// </summary>
    private Color m_colNormalColor = Color.white;

    public UnityEngine.Events.UnityEvent onTrigger;
    /// <summary>
    /// While pressed, FixedUpdate fires onTrigger every OnceActionTime seconds after the initial
    /// press fire.
    /// </summary>
    private bool m_bPressed = false;
    /// <summary>
    /// Fixed time accumulated since the last fire. It is cleared whenever Pressed is set.
    /// </summary>
    private float m_fCurrentUpdateTime = 0;
    /// <summary>
    /// Repeat interval in seconds. For example, with a fixed step of 0.02 it fires every fifth
    /// step.
    /// </summary>
    private float m_fOnceTime = 0.1f;
    Image m_image;
    private bool Pressed
    {
        get
        {
            return m_bPressed;
        }
        set
        {
            m_bPressed = value;
            // Restarting the count puts the first repeat one full interval after the press.
            m_fCurrentUpdateTime = 0;
            if (m_bPressed)
            {
                m_image.color = m_colPressedColor;
            }
            else
            {
                m_image.color = m_colNormalColor;
            }
        }
    }

    public float OnceActionTime
    {
        get
        {
            return m_fOnceTime;
        }
        set
        {
            m_fOnceTime = value;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Pressed = true;
        // Fires at once, so a short tap still triggers one action.
        onTrigger.Invoke();
    }

    /// <summary>
    /// Leaving the button's area ends the repeat even while the pointer is still down.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
       Pressed = false;
    }
    
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Pressed = false;
    }

    public void OnEnable()
    {
        Pressed = false;
    }

    public void OnDisable()
    {
        Pressed = false;
    }

    void Awake()
    {
        m_image = gameObject.GetComponent<Image>();
        if(m_image==null)
        {
            Debug.LogError("PressedButton Need ImageComponent!");
        }
        // Records the starting colour that release restores.
        m_colNormalColor = m_image.color;
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void FixedUpdate()
    {
        if (Pressed)
        {
            m_fCurrentUpdateTime += Time.fixedDeltaTime;

            if (m_fCurrentUpdateTime >= OnceActionTime)
            {
                // Subtracting carries the overshoot forward. For example, 0.12 becomes 0.02 rather
                // than 0, so the average rate stays at one per interval. At most one fire happens
                // per step.
                m_fCurrentUpdateTime -= OnceActionTime;

                onTrigger.Invoke();
            }
        }
    }
}
