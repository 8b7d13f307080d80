/*
 * Applies the same drag and config checks as the close sound, but plays the dress sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AutoSoundDress : MonoBehaviour , IPointerUpHandler {
	void Start() {

	}

	public void OnPointerUp( PointerEventData eventData ) {
		// 排除拖动时的按钮声音
		float fDelta = Mathf.Abs( eventData.position.x - eventData.pressPosition.x ) + Mathf.Abs( eventData.position.y - eventData.pressPosition.y );
		// A combined move of more than 1 unit between press and release is treated as a drag.
		if( fDelta > 1f ) {
			return;
		}
		if( ConfigMgr.Instance().GetConfigMember() == null || ConfigMgr.Instance().GetConfigMember().Length <= 0 ) {
			return;
		}
		AudioMgr.Instance().PlayAudio( GameDefine.SOUNDDRESSID );
	}
}
