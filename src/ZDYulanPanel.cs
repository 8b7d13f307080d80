/*
 * Runs a tabbed window with six toggles, each tied to one child page built from Resources under
 * bg/page. The first SetEnable(true) builds every page through Init, and each later open resets
 * the tab to the info page. Refresh is the only path that shows a page. It hides every page and
 * clears every toggle, then lets AuthoritySet hide tabs and correct m_eCurShow by whether ZDMgr
 * reports a nonzero own ID. Last, it turns on the chosen toggle and page. ID changes from ZDMgr
 * also trigger Refresh once the pages exist.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class ZDYulanPanel : UIPanel
{

    private static ZDYulanPanel m_instance;//单例保存

    public static ZDYulanPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this; 

        // 右上关闭按钮
        Button btnClose = transform.Find("ButtonBack").GetComponent<Button>();
        btnClose.onClick.AddListener(delegate() {
            SetEnable(false);
        });
        m_tgJoin = transform.Find("bg/Group/TgJoin").GetComponent<Toggle>();
        // Each toggle handler ignores the off event and the tab already shown. The guard also
        // stops re-entry: Refresh sets isOn on the chosen toggle again, which fires this handler
        // while that page is already current.
        m_tgJoin.onValueChanged.AddListener((bSelect) =>
        {
            if (!bSelect)
                return;
            if (eShowZD.eShowZD_Join != m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Join;
                Refresh();
            }
        });

        m_tgCreate = transform.Find("bg/Group/TgCreate").GetComponent<Toggle>();
        m_tgCreate.onValueChanged.AddListener((bSelect) =>
        {
            if (!bSelect)
                return;
            if (eShowZD.eShowZD_Create != m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Create;
                Refresh();
            }
        });

        m_tgInfo = transform.Find("bg/Group/TgInfo").GetComponent<Toggle>();
        m_tgInfo.onValueChanged.AddListener((bSelect) =>
        {
            if (!bSelect)
                return;
            if (eShowZD.eShowZD_Info != m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Info;
                Refresh();
            }
        });

        m_tgMember = transform.Find("bg/Group/TgMember").GetComponent<Toggle>();
        m_tgMember.onValueChanged.AddListener((bSelect) =>
        {
            if (!bSelect)
                return;
            if (eShowZD.eShowZD_Member != m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Member;
                Refresh();
            }
        });

        m_tgHonor = transform.Find("bg/Group/TgHonor").GetComponent<Toggle>();
        m_tgHonor.onValueChanged.AddListener((bSelect) =>
        {
            if (!bSelect)
                return;
            if (eShowZD.eShowZD_Honor != m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Honor;
                Refresh();
            }
        });

        m_tgCare = transform.Find("bg/Group/TgCare").GetComponent<Toggle>();
        m_tgCare.onValueChanged.AddListener((bSelect) =>
        {
            if (!bSelect)
                return;
            if (eShowZD.eShowZD_Care != m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Care;
                Refresh();
            }
        });

        m_tfPage = transform.Find("bg/page"); 

        // This subscription pairs with the removal in OnDestroy, so ZDMgr keeps no handler for a
        // destroyed panel.
        ZDMgr.Instance().m_eventZDIDChange += OnMyIDChange;
    }

    void OnDestroy()
    {
        ZDMgr.Instance().m_eventZDIDChange -= OnMyIDChange;
    }


    void OnMyIDChange(ulong uID)
    {
        // Before the first open there are no pages yet; the first open shows the current one.
        if (m_bInit)
            Refresh();
    }


    void Start ()
    {
		GameDefine.UIScreenReset(transform);
	}




    private enum eShowZD
    {
        eShowZD_Join = 0,
        eShowZD_Create,
        eShowZD_Info,
        eShowZD_Member,
        eShowZD_Honor,
        eShowZD_Care,
    }

    /// <summary>
    /// Starts at eShowZD_Join, the enum's zero; on first open AuthoritySet moves it to the info
    /// page when the own ID is nonzero.
    /// </summary>
    private eShowZD m_eCurShow;



    /// <summary>
    /// Refresh reaches the child pages through their Instance() calls, and those pages are only
    /// created by Init, so this gates every Refresh.
    /// </summary>
    private bool m_bInit;
    private Transform m_tfPage;


    private Toggle m_tgJoin;  
    private Toggle m_tgCreate;

    private Toggle m_tgInfo;
    private Toggle m_tgMember;
    private Toggle m_tgHonor;
    private Toggle m_tgCare;


    /// <summary>
    /// Handle of the red-dot notice on the member tab; zero means none is registered.
    /// </summary>
    private uint m_uZDCheckID;

    //设置打开和关闭
    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
        if (bEnable)
        {
            

            if (!m_bInit)
            {
                Init();
                m_bInit = true;
            }
            else
            {
                // Later opens always start on the info tab; AuthoritySet turns that into join when
                // the own ID is zero.
                m_eCurShow = eShowZD.eShowZD_Info;
                Refresh();
            }

            // The earlier handle is removed first so that reopening does not register a second
            // notice for the same tag.
            if (0 != m_uZDCheckID)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uZDCheckID);
            }
            // The red dot sits on the member toggle's FocusTag child and uses
            // ZDMgr.NeedNoticeCheckMember as its check.
            m_uZDCheckID = FocusMgr.Instance().RegisterFocusNotice(m_tgMember.transform.Find("FocusTag"), ZDMgr.Instance().NeedNoticeCheckMember, FocusType.eFocusType_RedDot);

        }
        else
        {
            // Clearing the handle keeps the next open from removing the same notice a second time.
            FocusMgr.Instance().RemoveFocusNotice(m_uZDCheckID);
            m_uZDCheckID = 0;
        }

    }

    //初始化界面
    void Init()
    {
        AddChildPanel<ZDRecruitPanel>("UI/ZDRecruitPanel");  //招募类
        AddChildPanel<ZDCreatePanel>("UI/ZDCreatePanel"); // 创建类
        AddChildPanel<ZDInfoPanel>("UI/ZDInfoPanel"); //战队信息
        AddChildPanel<ZDMemberPanel>("UI/ZDMemberPanel"); // 成员信息
        AddChildPanel<ZDHonorPanel>("UI/ZDHonorPanel"); //荣耀信息
        AddChildPanel<ZDCarePanel>("UI/ZDCarePanel");

        Refresh();
    }

    void AuthoritySet()
    {
        //判断权限
        ulong uMyID = ZDMgr.Instance().GetMyID();
        // A nonzero ID from ZDMgr.GetMyID hides the join and create tabs and shows info, honor and
        // member, and zero does the reverse; the care tab is left as it is in both cases.
        if (uMyID > 0)
        {
            m_tgJoin.gameObject.SetActive(false);
            m_tgCreate.gameObject.SetActive(false);

            m_tgInfo.gameObject.SetActive(true);
            m_tgHonor.gameObject.SetActive(true);
            m_tgMember.gameObject.SetActive(true);

            // A tab that was just hidden cannot stay current, so the page falls back to info here
            // and to join in the other branch.
            if (eShowZD.eShowZD_Join == m_eCurShow || eShowZD.eShowZD_Create == m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Info;
            }
        }
        else
        {
            m_tgJoin.gameObject.SetActive(true);
            m_tgCreate.gameObject.SetActive(true);

            m_tgInfo.gameObject.SetActive(false);
            m_tgHonor.gameObject.SetActive(false);
            m_tgMember.gameObject.SetActive(false);

            if (eShowZD.eShowZD_Info == m_eCurShow || eShowZD.eShowZD_Honor == m_eCurShow || eShowZD.eShowZD_Member == m_eCurShow)
            {
                m_eCurShow = eShowZD.eShowZD_Join;
            }
        }

    }

    //刷新所有状态
    void Refresh()
    {
        ZDRecruitPanel.Instance().SetEnable(false);  //招募类
        ZDCreatePanel.Instance().SetEnable(false); // 创建类
        ZDInfoPanel.Instance().SetEnable(false); //战队信息
        ZDMemberPanel.Instance().SetEnable(false); // 成员信息
        ZDHonorPanel.Instance().SetEnable(false); //荣耀信息
        ZDCarePanel.Instance().SetEnable(false);

        // Every toggle is cleared before AuthoritySet so that a tab it hides is never left on; the
        // switch below sets the chosen one again.
        m_tgCare.isOn = false;
        m_tgCreate.isOn = false;
        m_tgInfo.isOn = false;
        m_tgMember.isOn = false;
        m_tgJoin.isOn = false;
        m_tgHonor.isOn = false;

        // AuthoritySet may rewrite m_eCurShow, so it runs before the switch reads it.
        AuthoritySet();

        //打开页面
        switch (m_eCurShow)
        {
            case eShowZD.eShowZD_Join:
                m_tgJoin.isOn = true;
                ZDRecruitPanel.Instance().SetEnable(true);
                break;
            case eShowZD.eShowZD_Create:
                m_tgCreate.isOn = true;
                ZDCreatePanel.Instance().SetEnable(true);
                break;
            case eShowZD.eShowZD_Info:
                m_tgInfo.isOn = true;
                ZDInfoPanel.Instance().SetEnable(true);
                break;
            case eShowZD.eShowZD_Member:
                m_tgMember.isOn = true;
                ZDMemberPanel.Instance().SetEnable(true);
                break;
            case eShowZD.eShowZD_Honor:
                m_tgHonor.isOn = true;
                ZDHonorPanel.Instance().SetEnable(true);
                break;
            case eShowZD.eShowZD_Care:
                m_tgCare.isOn = true;
                ZDCarePanel.Instance().SetEnable(true);
                break;
        }
    }

    void AddChildPanel<T>(string strPanelName) where T : Component
    {
        GameObject gameObjectPanel = Instantiate(Resources.Load(strPanelName) as GameObject);
        gameObjectPanel.AddComponent<T>();
        // Local position, scale and rotation are saved and restored because SetParent keeps world
        // values by default, which would alter the prefab's local ones.
        Vector3 v3Pos = gameObjectPanel.transform.localPosition;
        Vector3 v3Scale = gameObjectPanel.transform.localScale;
        Vector3 v3Rotate = gameObjectPanel.transform.localEulerAngles;
        gameObjectPanel.transform.SetParent(m_tfPage);
        gameObjectPanel.transform.localScale = v3Scale;
        gameObjectPanel.transform.localPosition = v3Pos;
        gameObjectPanel.transform.localEulerAngles = v3Rotate;
        // Pages start hidden; only Refresh enables one.
        gameObjectPanel.SetActive(false);
    }
}
