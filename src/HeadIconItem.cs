using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's head icon: the table icon of the low byte of the icon code (the high byte is the
/// frame), or the player's own photo for GameDefine.CustomHeadIcon.
/// </summary>
public class HeadIconItem : MonoBehaviour
{
    private Image m_imgIcon;
    private ulong m_uPlayerID;
    private short m_sIconID;

    void Awake()
    {
        m_imgIcon = transform.GetComponent<Image>();
    }

    public void SetData(ulong uPlayerID, short sIconID)
    {
        m_uPlayerID = uPlayerID;
        m_sIconID = (short)(sIconID & 0xFF);
        if (m_sIconID == GameDefine.CustomHeadIcon)
        {
            PhotoLoadMgr.Instance().LoadCustomHead(uPlayerID, delegate (string strName, Texture tex)
            {
                if (tex == null)
                {
                    return;
                }
                m_imgIcon.sprite = Sprite.Create((Texture2D)tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            });
            return;
        }
        Protoheadicon data = Singleton<ProtoManager>.instance.ProtoHeadIconTable.get(m_sIconID);
        if (data == null)
        {
            return;
        }
        ResLoadMgr.Instance().LoadRes(data.sprite, BundleResType.BundleResType_Icon, delegate (BundleRes br)
        {
            Texture2D tex = br.m_resObj as Texture2D;
            if (tex == null)
            {
                return;
            }
            m_imgIcon.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        });
    }
}
