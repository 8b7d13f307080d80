using UnityEngine;

/// <summary>  
/// 名字：QueryWaitPanel
/// 描述：等待服务器回复的锁屏界面
/// 创建时间：2016年07月22日  
/// </summary>

public class QueryWaitPanel : MonoBehaviour
{
    static QueryWaitPanel m_instance;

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
        Timer.Instance().AddTimer(3, false, () =>
        {
            // Guards against the timer firing after the panel instance is gone.
            if (QueryWaitPanel.Instance() != null)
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
