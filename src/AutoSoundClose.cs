/*
 * Plays the close sound when the pointer is released without dragging, as long as the config
 * member list is non-empty. Unlike AutoSoundButton, it ignores any AutoCD cooldown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AutoSoundClose : MonoBehaviour , IPointerUpHandler {
	// Use this for initialization
	void Start () {
		
	}

    public void OnPointerUp(PointerEventData eventData)
    {
        // 排除拖动时的按钮声音
        float fDelta = Mathf.Abs(eventData.position.x - eventData.pressPosition.x) + Mathf.Abs(eventData.position.y - eventData.pressPosition.y);
        if (fDelta > 1f)
        {
            return;
        }
        // No sound plays while GetConfigMember returns null or an empty array.
        if( ConfigMgr.Instance().GetConfigMember() == null || ConfigMgr.Instance().GetConfigMember().Length <= 0 ) {
            return;
        }
        AudioMgr.Instance().PlayAudio(GameDefine.SOUNDCLOSEID);
    }
}
