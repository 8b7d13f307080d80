/*
 * Shows the details of one group, with buttons to follow it, unfollow it and apply to join. Data
 * arrives through ZDMgr's other-info event into SetData, which stores the shown ID and fan count,
 * fills pooled honour rows, loads the icon and sets which buttons are visible. Follow and unfollow
 * send requests keyed by the stored ID. The add-care and remove-care events then change the local
 * fan count by one and swap the two buttons, but only when the event's ID matches the group on
 * display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZDViewRecuitInfoPanel : UIPanel
{
    static ZDViewRecuitInfoPanel m_instance = null;

    Image m_imgIcon = null;
    Text m_textZDName = null;
    Text m_textLeaderName = null;
    Text m_textLevel = null;
    Text m_textMember = null;
    Text m_textScore = null;
    Text m_textRank = null;
    Text m_textFans = null;
    Text m_textNotice = null;
    Transform m_tfHonorParent = null;

    Button m_btnCare = null;
    Button m_btnCancelCare = null;
    Button m_btnApply = null;

    Object m_objHonor = null;

    /// <summary>
    /// ID of the group on display, set by SetData. It is 0 until the first SetData, and every
    /// button handler returns early while it is 0.
    /// </summary>
    ulong m_uViewID = 0;
    /// <summary>
    /// Local copy of the fan count, so follow events can update the label without new data from the
    /// server.
    /// </summary>
    ulong m_uFans = 0;
    
    List<ZDHonorContainer> m_listItem = new List<ZDHonorContainer>();

    public static ZDViewRecuitInfoPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        Button btnClose = transform.Find("ButtonClose").GetComponent<Button>();
        btnClose.onClick.AddListener(delegate ()
        {
            SetEnable(false);
        });

        m_imgIcon = transform.Find("bg/Info/Icon").GetComponent<Image>();
        m_textZDName = transform.Find("bg/Info/ZDName").GetComponent<Text>();
        m_textLeaderName = transform.Find("bg/Info/LeaderName").GetComponent<Text>();
        m_textLevel = transform.Find("bg/Info/Leavel").GetComponent<Text>();
        m_textMember = transform.Find("bg/Info/MemberNum").GetComponent<Text>();
        m_textScore = transform.Find("bg/Info/Score").GetComponent<Text>();
        m_textRank = transform.Find("bg/Info/Rank").GetComponent<Text>();
        m_textFans = transform.Find("bg/Info/Fans").GetComponent<Text>();
        m_textNotice = transform.Find("bg/Notice/Text").GetComponent<Text>();
        m_tfHonorParent = transform.Find("bg/Honor/Scroll View/Viewport/Content");

        m_objHonor = Resources.Load("UI/ZDHonorContainer");

        m_btnCare = transform.Find("bg/ButtonCare").GetComponent<Button>();
        m_btnCare.onClick.AddListener(delegate () 
        {
            OnCareClick();
        });
        m_btnCancelCare = transform.Find("bg/ButtonCancel").GetComponent<Button>();
        m_btnCancelCare.onClick.AddListener(delegate () 
        {
            OnClickCancel();
        });
        m_btnApply = transform.Find("bg/ButtonApply").GetComponent<Button>();
        m_btnApply.onClick.AddListener(delegate () 
        {
            OnApplyClick();
        });

        ZDMgr.Instance().m_eventOtherInfo += SetData;
        ZDMgr.Instance().m_eventRemoveCare += OnRemoveCare;
        ZDMgr.Instance().m_eventAddCare += OnAddCare;
    }

    void OnDestroy()
    {
        ZDMgr.Instance().m_eventOtherInfo -= SetData;
        ZDMgr.Instance().m_eventRemoveCare -= OnRemoveCare;
        ZDMgr.Instance().m_eventAddCare -= OnAddCare;
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);

    }

    void OnCareClick()
    {
        if (m_uViewID == 0)
        {
            return;
        }

        ServerMsgMgr.Instance().ZDAttention(m_uViewID);
    }

    void OnClickCancel()
    {
        if (m_uViewID == 0)
        {
            return;
        }
        ServerMsgMgr.Instance().ZDCancelAttentions(m_uViewID);
    }

    void OnApplyClick()
    {
        if (m_uViewID == 0)
        {
            return;
        }

        // While ZDMgr reports cooldown time left, notice 13018 is shown and no request is sent.
        ulong uLeftTime = ZDMgr.Instance().GetLeftCoolTime();
        if (uLeftTime > 0)
        {
            NoticeMgr.Instance().Notice(13018);
            return;
        }

        ServerMsgMgr.Instance().ZDApplyJoin(m_uViewID);
    }

    void OnAddCare(ulong uID)
    {
        // Events for other groups are ignored. For example, with 10 fans shown, a matching add
        // event shows 11; IsCared is then read again to decide which of the two buttons is
        // visible.
        if (m_uViewID == uID)
        {
            m_uFans += 1;
            m_textFans.text = m_uFans.ToString();
            m_btnCare.gameObject.SetActive(!ZDMgr.Instance().IsCared(m_uViewID));
            m_btnCancelCare.gameObject.SetActive(ZDMgr.Instance().IsCared(m_uViewID));
        }
    }

    void OnRemoveCare(ulong uID)
    {
        // Mirrors OnAddCare, lowering the shown count by one for the displayed group.
        if (m_uViewID == uID)
        {
            m_uFans -= 1;
            m_textFans.text = m_uFans.ToString();
            m_btnCare.gameObject.SetActive(!ZDMgr.Instance().IsCared(m_uViewID));
            m_btnCancelCare.gameObject.SetActive(ZDMgr.Instance().IsCared(m_uViewID));
        }
    }

    public void SetData(ZDInfo info)
    {
        m_uViewID = info.nID;
        m_uFans = info.uFansNum;
        List<msg_class.zhdui_honor> listHonor = ZDMgr.Instance().GetHonorList(info.nID);
        // Honour rows are pooled like the member rows: all are hidden, existing ones are reused by
        // index, and new ones are created when the list is longer.
        int nCount = m_listItem.Count;

        for (int i = 0; i < nCount; ++i)
        {
            m_listItem[i].gameObject.SetActive(false);
        }

        // If there is no honour list, no rows are shown.
        if (listHonor != null)
        {
            for (int i = 0; i < listHonor.Count; ++i)
            {
                if (i < nCount)
                {
                    m_listItem[i].SetData(listHonor[i]);
                    m_listItem[i].gameObject.SetActive(true);
                    continue;
                }

                ZDHonorContainer item = NewHonor();
                item.SetData(listHonor[i]);
                item.gameObject.SetActive(true);
                m_listItem.Add(item);
            }
        }

        Protozdicon pro = Singleton<ProtoManager>.instance.ProtoZDIconTable.get(info.uIconID);
        // Without a table entry for uIconID, no load starts and the previous icon stays.
        if (pro != null)
        {
            ResLoadMgr.Instance().LoadRes(pro.icon, BundleResType.BundleResType_Icon, delegate (BundleRes br)
            {
                Texture2D resTexture = br.m_resObj as Texture2D;
                if (resTexture == null)
                {
                    return;
                }
                m_imgIcon.sprite = Sprite.Create(resTexture, new Rect(0, 0, resTexture.width, resTexture.height), new Vector2(0.5f, 0.5f));
            });
        }

        m_textZDName.text = info.strName;
        m_textLeaderName.text = info.strLeaderName;
        m_textFans.text = info.uFansNum.ToString();
        m_textLevel.text = info.uLevel.ToString();
        m_textMember.text = info.uCurNum + "/" + info.uMaxNum;
        m_textNotice.text = info.strNotice;
        m_textScore.text = info.uScore.ToString();
        // A rank of 0 is shown as a fixed label instead of a number.
        m_textRank.text = info.uRankNum > 0 ? info.uRankNum.ToString() : "未上榜";
        m_btnCare.gameObject.SetActive(!ZDMgr.Instance().IsCared(m_uViewID));
        m_btnCancelCare.gameObject.SetActive(ZDMgr.Instance().IsCared(m_uViewID));
        // Apply is offered only when GetMyID returns 0, that is when ZDMgr reports no own group
        // ID.
        m_btnApply.gameObject.SetActive(ZDMgr.Instance().GetMyID() == 0);
    }

    ZDHonorContainer NewHonor()
    {
        // Instantiates the prefab loaded from Resources in Awake, keeping its local scale across
        // SetParent as the member rows do.
        GameObject goHonor = Object.Instantiate(m_objHonor) as GameObject;
        goHonor.gameObject.SetActive(true);
        Vector3 lastScale = goHonor.transform.localScale;
        goHonor.transform.SetParent(m_tfHonorParent);
        goHonor.transform.localScale = lastScale;

        return goHonor.GetComponent<ZDHonorContainer>();
    }
}
