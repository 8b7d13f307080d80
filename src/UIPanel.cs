/*
 * Base for panels: SetEnable(true) shows the object and plays the "open" state on its Animator,
 * found once and cached, while SetEnable(false) only hides it.
 */
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    private Animator m_animator = null;

    void Start()
    {
	}

    void Update()
    {
	}
	void OnEnable () {
		
	}
    public virtual void SetEnable(bool bEnable)
    {
        if(bEnable)
        {
			gameObject.SetActive (true);
			if (m_animator == null)
			{
				m_animator = transform.GetComponent<Animator>();
			}
			if (m_animator != null)
			{
				m_animator.Play("open");
			}
			
		}
        else
        {
            gameObject.SetActive(false);
        }	
    }
}
