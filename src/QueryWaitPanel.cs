using UnityEngine;

/// <summary>  
/// 名字：QueryWaitPanel
/// 描述：等待服务器回复的锁屏界面
/// 创建时间：2016年07月22日  
/// </summary>

public class QueryWaitPanel : MonoBehaviour
{
    static QueryWaitPanel m_instance;
    // Counts the shows, so that a timer hides only the show that started it.
    int m_nShowCount = 0;

    public static QueryWaitPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);

        if (bEnable)
        {
        // Auto-hides after 3 units of a non-repeating hall timer, so the lock screen cannot stay
        // up if no reply arrives.
        int nShow = ++m_nShowCount;
        Timer.Instance().AddTimer(3, false, () =>
        {
            // Guards against the timer firing after the panel instance is gone, or after a later
            // show, which its own timer hides.
            if (QueryWaitPanel.Instance() != null && nShow == m_nShowCount)
            {
                SetEnable(false);
            }
        }, eTimerType.eTimerType_InHall);
        }
    }

    public bool IsShow()
    {
        return gameObject.activeSelf;
    }
}
