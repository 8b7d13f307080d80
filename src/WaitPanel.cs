/*
 * Single-instance overlay with no logic of its own: Awake publishes it through Instance(), and
 * SetEnable shows or hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitPanel : MonoBehaviour {
    private static WaitPanel m_instance;

    public static WaitPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }


	void Start () {
	
	}
	
	void Update () {
	
	}

    public void SetEnable(bool bEnable)
    {
        this.gameObject.SetActive(bEnable);
    }
}
