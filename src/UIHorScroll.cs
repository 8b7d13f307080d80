/*
 * Pages content horizontally. A press records the pointer and content positions, and each drag
 * moves the content along x by the pointer's offset. On release the scroller picks the
 * neighbouring page in the drag direction, and Update eases the content to it. Page positions come
 * from GetStepPos, which splits the content width into ContentChildSizeX equal steps, and
 * m_eventResetEnd reports the page when easing ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIHorScroll : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IPointerExitHandler
{
	public delegate void EventMoveBegin();
	public delegate void EventResetEnd( int current );

	public RectTransform 	m_rtfMask;
	public RectTransform 	m_rtfContent;
	public float			m_fReboundSpeed = 100f;
	/// <summary>
	/// Zero is refused because GetStepPos divides the content width by this count.
	/// </summary>
	public int				ContentChildSizeX		        { set{ if(value == 0) { Debug.LogError("ContentChildSizeX Can not == 0!!!"); return; } m_nXContentChildSize = value; } get{ return m_nXContentChildSize; } }

	public EventResetEnd	m_eventResetEnd;
	public EventMoveBegin	m_eventMoveBegin;

	public int     		m_nXContentChildSize = 1;
	private float			m_fDir = 1f;

	private int 			m_nCurrent;

	/// <summary>
	/// True while Update eases the content from m_fRestInitPosition to m_fRestTargetPosition over
	/// m_fUseTime seconds.
	/// </summary>
	private bool 			m_bResting;
	private float 			m_fRestInitPosition;
	private float			m_fRestTargetPosition;
	private float 			m_fUseTime;
	private float 			m_fHasUseTime;

	private Vector2 		m_originalLocalPointerPosition;
	private Vector2 		m_currentLocalPointerPosition;

	/// <summary>
	/// Content position at the start of the current drag; drag offsets are added to it.
	/// </summary>
	private Vector2 		m_posContentStart	    = Vector2.zero;

	private float 			m_fOffsetParam			= 1f;
	
	void Start ()
	{
		if(m_rtfContent != null)
		{
			m_posContentStart = m_rtfContent.anchoredPosition;
		}
		else
		{
			Debug.LogError("ScrollView Can not find Content, Gameobject = " +name );
		}
	}

	void Update()
	{
		if(m_bResting)
		{
			m_fHasUseTime += Time.deltaTime;
			float  x = Mathf.Lerp(m_fRestInitPosition, m_fRestTargetPosition, m_fHasUseTime/m_fUseTime);
			m_rtfContent.anchoredPosition = new Vector2( x, m_rtfContent.anchoredPosition.y);

			if(m_fHasUseTime >= m_fUseTime)
			{
				m_rtfContent.anchoredPosition = new Vector2(m_fRestTargetPosition, m_rtfContent.anchoredPosition.y);
				if(m_eventResetEnd != null)
				{
					m_eventResetEnd( m_nCurrent);
				}
				m_bResting = false;
			}

			// Keeping the start in step with the eased position means a drag that begins during or
			// after easing starts from where the content is.
			m_posContentStart = m_rtfContent.anchoredPosition;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, eventData.position, eventData.enterEventCamera, out m_originalLocalPointerPosition);
		
		m_currentLocalPointerPosition = m_originalLocalPointerPosition;
		// A press stops the easing, so the drag moves the content from where it is now.
		m_bResting = false;

		if(m_eventMoveBegin != null)
		{
			m_eventMoveBegin();
		}

		SetToCurrent();
	}


	public void OnPointerExit(PointerEventData eventData)
	{
		RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, eventData.position, eventData.enterEventCamera, out m_originalLocalPointerPosition);
		// Re-basing the origin and start here lets a drag that continues outside the area carry on
		// without a jump.
		m_posContentStart = m_rtfContent.anchoredPosition;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, eventData.position, eventData.enterEventCamera, out m_currentLocalPointerPosition);

		SetToCurrent();

		m_posContentStart = m_rtfContent.anchoredPosition;

		ResetToNearest();
	}

	public void OnDrag(PointerEventData eventData)
	{
		RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, eventData.position, eventData.enterEventCamera, out m_currentLocalPointerPosition);
        
		SetToCurrent();
	}

	void SetToCurrent()
	{
		Vector2 vecDrag = m_currentLocalPointerPosition-m_originalLocalPointerPosition;
		vecDrag *= m_fOffsetParam;
		vecDrag.y = 0f;
		// Mathf.Sign returns 1 for zero, so a release with no horizontal movement counts as a
		// rightward drag.
		m_fDir = Mathf.Sign(vecDrag.x);
		m_rtfContent.anchoredPosition = m_posContentStart + vecDrag;
	}

	public float GetStepPos(int n)
	{
		// Example: a width of 900 with 3 pages gives a step of 300 and a first position of 300, so
		// pages 0, 1 and 2 sit at 300, 0 and -300.
		float fStep = m_rtfContent.sizeDelta.x/ContentChildSizeX;
		float fFirst = ContentChildSizeX / 2f * fStep - fStep * 0.5f;
		return fFirst - fStep * n;
	}

	public void ResetStep(int n)
	{
		m_rtfContent.anchoredPosition = new Vector2(GetStepPos(n), m_rtfContent.anchoredPosition.y);

		m_fDir = 1f;
		m_bResting = false;
		m_fRestInitPosition = 0f;
		m_fRestTargetPosition = 0f;
		m_fUseTime = 0f;
		m_fHasUseTime = 0f;

		// Later paging counts from page n.
		m_nCurrent = n;
		m_posContentStart = m_rtfContent.anchoredPosition;
	}

	void ResetToNearest()
	{

		// A rightward drag moves to the previous page and a leftward one to the next. Each release
		// moves one page whatever the distance, clamped to the valid range.
		if(m_fDir > 0)
		{
			m_nCurrent--;
		}
		else
		{
			m_nCurrent++;
		}

		m_nCurrent = Mathf.Clamp(m_nCurrent, 0, m_nXContentChildSize -	1);

		m_fRestTargetPosition = GetStepPos(m_nCurrent);

		m_fRestInitPosition = m_rtfContent.anchoredPosition.x;
		m_bResting = true;

		// The duration is distance over speed, so 120 units at 100 per second takes 1.2 seconds.
		// At zero distance the first Update ends the easing, because the ratio is infinite and
		// Lerp clamps it to 1.
		m_fUseTime = Mathf.Abs(m_fRestTargetPosition - m_fRestInitPosition)/m_fReboundSpeed;

		
		m_fHasUseTime = 0f;
	}
}
