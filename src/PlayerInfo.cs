/*
 * Fills one ranking row from a msg_class.result: rank, name with faction, role name, weight, eat
 * counts and reward go into named child Texts. The row also shows a marker on the player's own
 * entry, a head icon, and a popped flag. Clicking the row opens the player's own account page or
 * asks the server for the other player's role view.
 */
using UnityEngine;
using UnityEngine.UI;
using msg_class;

public class PlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Created on the first SetData and reused for later rows, so the icon object is not
    /// duplicated.
    /// </summary>
    private HeadIconItem m_hItem;
    /// <summary>
    /// Stays 0 until data arrives. OnClickItem does nothing while it is 0.
    /// </summary>
    ulong m_playerID = 0;

	// Use this for initialization
	void Start () 
    {

    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SetData(msg_class.result data)
    {
        RefreshOneRankData(this.transform, data);
    }

    void RefreshOneRankData(Transform tfPlayer, msg_class.result data)
    {
        // RefreshOneRankData is always called with this.transform, but it returns early if the
        // transform is null.
        if (tfPlayer == null)
        {
            return;
        }
        m_playerID = data.playerid;
        // 添加响应函数
        Button button = transform.GetComponent<Button>();
        // Removing first keeps exactly one listener no matter how often SetData is called.
        button.onClick.RemoveListener(OnClickItem);
        button.onClick.AddListener(OnClickItem);

        // 玩家数据赋值
        //部分界面借用此来显示名次
        Text textNum = tfPlayer.FindChild("RankNum").GetComponent<Text>();
        textNum.text = data.rank.ToString();

        // 昵称
        Text textName = tfPlayer.FindChild("Name").GetComponent<Text>();
        // The display name is built from the faction ID and the game name.
        textName.text = FactionMgr.GetFactionString(data.factionid, data.gamename);

        //玩家id
        Text textID = tfPlayer.FindChild("ID").GetComponent<Text>();
        textID.text = data.rolename;


        //体重
       Text textWeight = tfPlayer.FindChild("Weight").GetComponent<Text>();
       textWeight.text = data.weight.ToString();

        //吃掉数
       Text textEatNum = tfPlayer.FindChild("EatNum").GetComponent<Text>();
       textEatNum.text = data.eatnum.ToString();

        //吃玩家数
       Text textEatPlayerNum = tfPlayer.FindChild("EatPlayer").GetComponent<Text>();
       textEatPlayerNum.text = data.eatplaynum.ToString();

       //收益
       Text textGold = tfPlayer.FindChild("Gold").GetComponent<Text>();
       textGold.text = data.reward.ToString();


        // 如果是玩家自己  显示飞入状态
        Transform imgSelf = tfPlayer.FindChild("Image");
        // Only the row matching the logged-in player shows its "Image" child.
        if (data.playerid == AccountInfoMgr.Instance().PlayerID)
        {
            imgSelf.gameObject.SetActive(true);
        }
        else
        {
            imgSelf.gameObject.SetActive(false);
        }

        // 显示图标
        Image imgHeadIcon = tfPlayer.FindChild("Icon").GetComponent<Image>();
        // The head item is made once under the Icon child, then only given new data.
        if(m_hItem==null)
            m_hItem = HeadIconMgr.Instance.NewHeadIconItem(imgHeadIcon.transform);

        m_hItem.SetData(data.playerid, data.icon);


        //体重网球是否被戳破
        Transform tfIsPop = tfPlayer.Find("taopaoF");
        // The "taopaoF" child is active only when selfout equals 1.
        tfIsPop.gameObject.SetActive(data.selfout == 1 ? true : false);
    }
    void OnClickItem()
    {
        // Clicking the player's own row opens the Person tab. Any other player ID triggers a
        // role-view request.
        if (m_playerID != 0)
        {
            if(m_playerID==AccountInfoMgr.Instance().PlayerID)
            {
            AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Person);
            }
            else
            {
                ServerMsgMgr.Instance().RequestViewRole(m_playerID);
            }
        }

    }
}
