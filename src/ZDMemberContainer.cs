/*
 * Fills a roster row from a member record and shows 队长 when the row's role id equals ZDMgr's
 * leader id, else 队员; RefreshPost can be called again on its own after the leader changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One member row of the team roster (UI/ZDMemberContainer): name and post.
/// </summary>
public class ZDMemberContainer : MonoBehaviour
{
    Text m_textName = null;
    Text m_textPost = null;

    msg_class.zhanduirole m_data = null;

    void Awake()
    {
        m_textName = transform.Find("Name").GetComponent<Text>();
        m_textPost = transform.Find("Post").GetComponent<Text>();
    }

    public void RefreshData(msg_class.zhanduirole data, eMemberType eType)
    {
        m_data = data;
        m_textName.text = data.rolename;
        RefreshPost();
    }

    public ulong GetDataRoleID()
    {
        // Returns 0 until RefreshData has stored a member.
        return m_data == null ? 0 : m_data.roleid;
    }

    public void RefreshPost()
    {
        m_textPost.text = GetDataRoleID() == ZDMgr.Instance().GetLeaderID() ? "队长" : "队员";
    }
}
