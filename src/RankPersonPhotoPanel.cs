/*
 * Photo page of the viewed player. When enabled, it passes RankPersonInfoMgr's player id and head
 * icon id to a head icon item built under the Photo child.
 */
using UnityEngine;

/// <summary>
/// The photo album of the player open in RankInfoPanel.
/// </summary>
public class RankPersonPhotoPanel : MonoBehaviour
{
    static RankPersonPhotoPanel m_instance;

    private HeadIconItem m_hItem;

    public static RankPersonPhotoPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        // The item is made once here and reused by every Refresh, so a Photo child must exist.
        m_hItem = HeadIconMgr.Instance.NewHeadIconItem(transform.Find("Photo"));
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
        if (bEnable)
        {
            Refresh();
        }
    }

    // 相册里是玩家的头像照片
    public void Refresh()
    {
        RankPersonInfoMgr info = RankPersonInfoMgr.Instance();
        m_hItem.SetData(info.PlayerID, info.m_attr.sHeadIconID);
    }
}
