using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login screen: a guest login, the same request that a returning guest's fast login sends.
/// </summary>
public class LoginPanel : UIPanel
{
    private static LoginPanel m_instance = null;

    public static LoginPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonGuest").GetComponent<Button>().onClick.AddListener(OnClickGuest);
    }

    void OnClickGuest()
    {
        ServerMsgMgr.Instance().RoleLogin(AccountInfoMgr.Instance().GuestID, GameDefine.LOGIN_TAG_GUEST, string.Empty, string.Empty, string.Empty);
    }
}
