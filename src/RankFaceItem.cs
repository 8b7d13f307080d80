/*
 * Shows one row of a face-score ranking: Awake caches the row's Text children and a head icon
 * built under HeadTag, SetData fills them from a RankFace record, and a click either opens the
 * local player's own account page or asks the server to show another role.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankFaceItem : MonoBehaviour
{
    private Text m_textRank;
    private Text m_textName;
    private Text m_textTitle;
    private Text m_textScore;
    private HeadIconItem m_headItem;
    private RankFace m_data;
    // Use this for initialization
    void Awake ()
    {
        // Children are looked up by exact name, so the row object must contain RankNum, HeadTag,
        // Name, Title and Score children and carry a Button itself.
        m_textRank = transform.Find("RankNum").GetComponent<Text>();
        Transform tfHead = transform.Find("HeadTag");
        m_headItem = HeadIconMgr.Instance.NewHeadIconItem(tfHead);
        m_textName = transform.Find("Name").GetComponent<Text>();
        m_textTitle = transform.Find("Title").GetComponent<Text>();
        m_textScore = transform.Find("Score").GetComponent<Text>();

        Button btn = transform.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Must run after Awake, which creates the fields written here; the stored record is where
    /// OnClick later reads the role ID from.
    /// </summary>
    public void SetData(RankFace data)
    {
        m_data = data;

        m_textRank.text = m_data.uRankNo.ToString();
        m_textName.text = m_data.strName;
        m_textScore.text = m_data.uFaceScore.ToString();
        m_headItem.SetData(m_data.uRoleID, (short)m_data.uIconID);
        m_textTitle.text = GameDefine.GetFaceScoreDescribe(m_data.uRankNo);
    }

    void OnClick()
    {
        if(m_data.uRoleID == AccountInfoMgr.Instance().PlayerID)
        {
            AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Person);
        }
        else
        {
            // 其他玩家 请求服务器
            ServerMsgMgr.Instance().RequestViewRole(m_data.uRoleID);
        }
    }
}
