/*
 * Displays one entry of the recruiting list. Awake finds the child UI elements by path and
 * connects the row's own Button to OnClick. SetData copies fields from a ZDInfo and starts an
 * asynchronous icon load. A click opens the detail panel and asks the server for details of the
 * stored ID, so SetData must run before a click for the request to carry a real ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecruitItem : MonoBehaviour
{
    Button m_btn = null;

    Image m_imgIcon = null;
    Text m_textName = null;         //战队名
    Text m_textID = null;           //ID
    Text m_textLevel = null;       //等级
    Text m_textFans = null;         //粉丝数
    Text m_textMembers = null;      //队员总数
    Text m_textCondition = null;    //加入条件
    Text m_textLeadername = null;   //战队长名字

    /// <summary>
    /// Set by SetData from info.nID and read by OnClick; stays 0 until SetData runs.
    /// </summary>
    ulong m_uID = 0;
    void Awake()
    {
        m_imgIcon = transform.Find("IconBg/Icon").GetComponent<Image>();
        m_textName = transform.Find("Name").GetComponent<Text>();
        m_textID = transform.Find("ID").GetComponent<Text>();
        m_textLevel = transform.Find("Leavl").GetComponent<Text>();
        m_textFans = transform.Find("Fans").GetComponent<Text>();
        m_textMembers = transform.Find("Members").GetComponent<Text>();
        m_textCondition = transform.Find("Condition").GetComponent<Text>();
        m_textLeadername = transform.Find("LeaderName").GetComponent<Text>();

        m_btn = transform.GetComponent<Button>();
        m_btn.onClick.AddListener(delegate () 
        {
            OnClick();
        });
    }

    void OnClick()
    {
        ZDViewRecuitInfoPanel.Instance().SetEnable(true);
        ServerMsgMgr.Instance().ZDViewInfo(m_uID);
    }

    public void SetData(ZDInfo info)
    {
        m_uID = info.nID;
        m_textCondition.text = GameDefine.GetConditionString(info.chktype, info.needgrade);
        m_textFans.text = info.uFansNum.ToString();
        m_textID.text = info.nID.ToString();
        m_textName.text = info.strName;
        m_textLeadername.text = info.strLeaderName;
        m_textLevel.text = info.uLevel.ToString();
        // Shows current and maximum member counts side by side; for example 12 and 30 become
        // "12/30".
        m_textMembers.text = string.Format("{0:d}/{1:d}", info.uCurNum, info.uMaxNum);
        Protozdicon pro = Singleton<ProtoManager>.instance.ProtoZDIconTable.get(info.uIconID);
        // The callback runs once the resource is ready. If the loaded object isn't a Texture2D,
        // the current sprite is left unchanged; otherwise a sprite covering the whole texture with
        // a centred pivot is built.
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
}
