/*
 * Plays the button sound when the pointer is released. It stays silent if the pointer moved, if
 * the AutoCD on the same object is cooling down, or if the config member list is null or empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AutoSoundButton : MonoBehaviour , IPointerUpHandler {
	private AutoCD m_comAc;

	void Start() {
		m_comAc = transform.GetComponent<AutoCD>();
	}

    public void OnPointerUp( PointerEventData eventData ) {
        // 排除拖动时的按钮声音
        float fDelta = Mathf.Abs(eventData.position.x - eventData.pressPosition.x) + Mathf.Abs(eventData.position.y - eventData.pressPosition.y);
        if (fDelta > 1f)
        {
            return;
        }
        if (m_comAc != null && m_comAc.IsCDState()) {
            return ;
        }
        if( ConfigMgr.Instance().GetConfigMember() == null || ConfigMgr.Instance().GetConfigMember().Length <= 0 ) {
            return;
        }
        AudioMgr.Instance().PlayAudio(GameDefine.SOUNDBUTTONID);
    }
}
