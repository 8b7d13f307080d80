/*
 * Hosts a player-info window with five tabbed child panels. Awake creates each child from a
 * Resources prefab under the one node, then wires five toggles so that turning a toggle on or off
 * enables or disables the matching child through its static Instance(). SetEnable(true, tab) gives
 * this window the high draw order and AccountInfoPanel the low one, switches to the requested tab
 * and refreshes the currency texts. SetEnable(false) turns every toggle off, which closes the
 * children, before hiding the window, and Refresh forwards a refresh to the children.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankInfoPanel : MonoBehaviour
{
    private static RankInfoPanel m_instance;

    
    Text m_textMoney;
    Text m_textGold;
    Text m_textToken;

    Toggle m_togPerson;     // 玩家资料
    Toggle m_togGame;       // 对战信息
    Toggle m_togLeaveMsg;   // 留言
    Toggle m_togPhoto;      // 相册
    Toggle m_togCharm;      // 魅力值

    Transform m_tfParent;

    // 界面优先级
    UIDepth m_dtp;

    public static RankInfoPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;

        m_textMoney = transform.Find("MoneyInfo/Money/Text").GetComponent<Text>();
        m_textGold = transform.Find("MoneyInfo/Gold/Text").GetComponent<Text>();
        m_textToken = transform.Find("MoneyInfo/Token/Text").GetComponent<Text>();
        m_dtp = transform.GetComponent<UIDepth>();

        Transform tfMoneyInfo = transform.Find("MoneyInfo");
        // The currency group is hidden here, though RefreshMoney still writes its texts on every
        // open.
        tfMoneyInfo.gameObject.SetActive(false);

        m_tfParent = transform.Find("one");

        // The children must exist before the toggle listeners below can run, since each listener
        // reaches its child only through that child's static Instance(), and _initOpen at the end
        // of Awake may raise them.
        AddChildPanel<RankGameInfoPanel>("UI/RankGameInfoPanel");
        AddChildPanel<RankPersonPanel>("UI/RankPersonPanel");
        AddChildPanel<RankLeaveMessagePanel>("UI/RankLeaveMessagePanel");
        AddChildPanel<RankPersonPhotoPanel>("UI/RankPersonPhotoPanel");
        AddChildPanel<RankCharmPanel>("UI/RankCharmPanel");


        Button btnAddMoney = transform.Find("MoneyInfo/Money/AddButton").GetComponent<Button>();
        btnAddMoney.onClick.AddListener(() =>
                                        {
                                            
                                        });

        Button btnAddGold = transform.Find("MoneyInfo/Gold/AddButton").GetComponent<Button>();
        btnAddGold.onClick.AddListener(() =>
                                       {
                                           BuyGoldPanel.Instance().SetEnable(true);
                                       });

        Button btnAddToken = transform.Find("MoneyInfo/Token/AddButton").GetComponent<Button>();
        btnAddToken.onClick.AddListener(() =>
                                        {

                                        });


        m_togPerson = transform.Find("one/Select/TogglePerson").GetComponent<Toggle>();
        m_togPerson.onValueChanged.AddListener((bool bSelect) => RankPersonPanel.Instance().SetEnable(bSelect));

        m_togGame = transform.Find("one/Select/ToggleGame").GetComponent<Toggle>();
        m_togGame.onValueChanged.AddListener((bool bSelect) => RankGameInfoPanel.Instance().SetEnable(bSelect));

        m_togLeaveMsg = transform.Find("one/Select/ToggleMessage").GetComponent<Toggle>();
        m_togLeaveMsg.onValueChanged.AddListener((bool bSelect) => 
                                                 {
                                                     if (bSelect == true)
                                                     {
                                                         // CurOwner is set to RankPersonInfoMgr's player ID
                                                         // only on selection, and before the message panel is
                                                         // enabled.
                                                         LeaveMessageMgr.Instance().CurOwner = RankPersonInfoMgr.Instance().PlayerID;
                                                     }
                                                     RankLeaveMessagePanel.Instance().SetEnable(bSelect);                                                         
                                                 });

        m_togPhoto = transform.Find("one/Select/TogglePhoto").GetComponent<Toggle>();
        m_togPhoto.onValueChanged.AddListener((bool bSelect) => RankPersonPhotoPanel.Instance().SetEnable(bSelect));

        m_togCharm = transform.Find("one/Select/ToggleCharm").GetComponent<Toggle>();
        m_togCharm.onValueChanged.AddListener((bool bSelect) => RankCharmPanel.Instance().SetEnable(bSelect));


        Button btnReturn = transform.Find("ButtonReturn").GetComponent<Button>();
        btnReturn.onClick.AddListener(() => SetEnable(false));

        _initOpen();
    }

    private void _initOpen()
    {
        // No toggle group is set on these toggles, so each is cleared individually; turning one
        // off from on fires its listener and disables its child panel.
        m_togPerson.isOn = false;
        m_togGame.isOn = false;
        m_togLeaveMsg.isOn = false;
        m_togPhoto.isOn = false;
        m_togCharm.isOn = false;

    }
    private void RefreshShowPanel(PageTab eTab)
    {
        // Each tab case sets all five toggles so only the chosen one is on, and the toggles that
        // turn off close their children through their listeners.
        switch (eTab)
        {
            // PageTab_Old leaves the toggles and children as they are.
            case PageTab.PageTab_Old:
                break;
            case PageTab.PageTab_Person:
                m_togPerson.isOn = true;
                m_togGame.isOn = false;
                m_togLeaveMsg.isOn = false;
                m_togPhoto.isOn = false;
                m_togCharm.isOn = false;
                // Called directly because assigning isOn = true to a toggle that is already on
                // raises no event; when the toggle does change, the child is enabled by both the
                // listener and this call.
                RankPersonPanel.Instance().SetEnable(true);
                break;
            case PageTab.PageTab_Game:
                m_togPerson.isOn = false;
                m_togGame.isOn = true;
                m_togLeaveMsg.isOn = false;
                m_togPhoto.isOn = false;
                m_togCharm.isOn = false;
                RankGameInfoPanel.Instance().SetEnable(true);
                break;
            case PageTab.PageTab_Message:
                m_togPerson.isOn = false;
                m_togGame.isOn = false;
                m_togLeaveMsg.isOn = true;
                m_togPhoto.isOn = false;
                m_togCharm.isOn = false;
                RankLeaveMessagePanel.Instance().SetEnable(true);
                break;
            case PageTab.PageTab_Photo:
                m_togPerson.isOn = false;
                m_togGame.isOn = false;
                m_togLeaveMsg.isOn = false;
                m_togPhoto.isOn = true;
                m_togCharm.isOn = false;
                RankPersonPhotoPanel.Instance().SetEnable(true);
                break;
            case PageTab.PageTab_Charm:
                m_togPerson.isOn = false;
                m_togGame.isOn = false;
                m_togLeaveMsg.isOn = false;
                m_togPhoto.isOn = false;
                // Unlike the other tabs, the charm child is enabled exactly once: directly when
                // its toggle is already on, otherwise through the listener that setting isOn
                // raises.
                if (m_togCharm.isOn == true)
                {
                    RankCharmPanel.Instance().SetEnable(true);
                }
                else
                {
                    m_togCharm.isOn = true;
                }
                break;
            default:
                Debug.LogError("error pageTab is " + eTab);
                break;
        }

    }


	// Use this for initialization
	void Start ()
    {
        GameDefine.UIScreenReset(transform);
    }

    public void SetUIDepth(int nDepth)
    {
        // A missing UIDepth component makes this a no-op.
        if (m_dtp == null)
            return;
        m_dtp.SetOrder(nDepth);
    }

    private void AddChildPanel<T>(string strPanelName) where T:Component
    {
        GameObject goPanel = Object.Instantiate(Resources.Load(strPanelName) as GameObject);
        goPanel.AddComponent<T>();

        // 保持prefab的信息
        Vector3 vecLP = goPanel.transform.localPosition;
        Vector3 vecScale = goPanel.transform.localScale;
        Vector3 vecEuler = goPanel.transform.localEulerAngles;

        // 设置父物体
        goPanel.transform.SetParent(m_tfParent);

        // 恢复信息
        goPanel.transform.localScale = vecScale;
        goPanel.transform.localPosition = vecLP;
        goPanel.transform.localEulerAngles = vecEuler;

        // Children start hidden; only the toggle listeners or RefreshShowPanel show them.
        goPanel.SetActive(false);
    }

    public void Refresh()
    {
        // The first four children are refreshed whether shown or not, while the charm panel is
        // refreshed only when enabled, by enabling it again.
        RankGameInfoPanel.Instance().Refresh();
        RankPersonPanel.Instance().Refresh();
        RankPersonPhotoPanel.Instance().Refresh();
        RankLeaveMessagePanel.Instance().Refresh();
        if (RankCharmPanel.Instance().IsEnable())
            RankCharmPanel.Instance().SetEnable(true);
    }

    public void SetEnable(bool bEnable)
    {
        if(bEnable == true)
        {
            // Opening without a tab starts on the person tab.
            SetEnable(bEnable, PageTab.PageTab_Person);
        }
        else
        {
            gameObject.SetActive(false);
        }
        
    }
    public void SetEnable(bool bEnable, PageTab eTab)
    {
        if (bEnable == true)
        {
            // This window gets the high order constant and AccountInfoPanel the low one before the
            // tab is chosen.
            SetUIDepth(GameDefine.PANEL_HIGH_ORDER);
            AccountInfoPanel.Instance().SetUIDepth(GameDefine.PANEL_LOW_ORDER);
            RefreshShowPanel(eTab);
            RefreshMoney();
        }
        else
        {
            // Closing turns every toggle off, so each open child is disabled and the next open
            // starts with no tab selected.
            _initOpen();
        }
        gameObject.SetActive(bEnable);
    }

    // 刷新金钱显示
    private void RefreshMoney()
    {
        m_textMoney.text = AccountInfoMgr.Instance().Money.ToString();
        m_textGold.text = AccountInfoMgr.Instance().Gold.ToString();
        m_textToken.text = AccountInfoMgr.Instance().Token.ToString();
    }
}
