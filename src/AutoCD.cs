/*
 * Puts the attached Button into a cooldown after each click. The click makes it non-interactable,
 * and Update enables it again once more than fCD seconds of real time have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoCD : MonoBehaviour {
	public float fCD = 2f;
	private float m_fCDTime;
	private bool m_bCD = false;

	private Button m_btn;

	void Awake() {
		m_btn = transform.GetComponent<Button>();
		m_btn.onClick.AddListener( StartCD );
		m_btn.interactable = true;
	}

	void StartCD() {
		m_bCD = true;
		m_btn.interactable = false;
		// realtimeSinceStartup is not affected by timeScale, so the cooldown still runs while the
		// game is paused.
		m_fCDTime = Time.realtimeSinceStartup;
	}
	
	void EndCD() {
		m_bCD = false;
		m_btn.interactable = true;
	}

	// Update is called once per frame
	void Update() {
		if( !m_bCD ) {
			return;
		}
		float fDeltaTime = Time.realtimeSinceStartup - m_fCDTime;
		if( fDeltaTime > fCD ) {
			EndCD();
		}
	}

	public bool IsCDState() {
		return m_bCD;
	}
}
