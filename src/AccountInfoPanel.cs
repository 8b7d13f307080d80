/*
 * Builds an account screen with a currency bar and five tabs, where each tab toggle shows or hides
 * one child panel. Awake looks up the widgets, creates the five child panels from Resources under
 * the "one" node in a hidden state, and wires each toggle so that a change in isOn calls that
 * child's SetEnable. SetEnable(bool, PageTab) opens the screen on a tab through RefreshShowPanel,
 * which drives the toggles and so the children. While the screen is open, SetEnable keeps the
 * money texts bound to AccountInfoMgr's change event. OnDisable turns every toggle off, so on the
 * next open the toggles change from false and their listeners fire again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccountInfoPanel : MonoBehaviour 
{
    static AccountInfoPanel m_instance;

    Text m_textMoney;
    Text m_textGold;
    Text m_textToken;

    Toggle m_togPerson;
    Toggle m_togGame;
    Toggle m_togMessage;
    Toggle m_togPhoto;
    Toggle m_togCharm;

    Transform m_tfParent;

    UIDepth m_dtp;

    public static AccountInfoPanel Instance()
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

        // This node must be found before the AddChildPanel calls, because each new panel is
        // parented to it.
        m_tfParent = transform.Find("one");

        AddChildPanel<GameInfoPanel>("UI/GameInfoPanel");
        AddChildPanel<PersonInfoPanel>("UI/PersonInfoPanel");
        AddChildPanel<LeaveMessagePanel>("UI/LeaveMessagePanel");
        AddChildPanel<PersonPhotoPanel>("UI/PersonPhoto");
        AddChildPanel<PersonCharmPanel>("UI/PersonCharmPanel");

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
        m_togPerson.onValueChanged.AddListener((bool bSelect) =>
            {
                PersonInfoPanel.Instance().SetEnable(bSelect);
            });

        m_togGame = transform.Find("one/Select/ToggleGame").GetComponent<Toggle>();
        m_togGame.onValueChanged.AddListener((bool bSelect) =>
        {
            GameInfoPanel.Instance().SetEnable(bSelect);
        });

        m_togMessage = transform.Find("one/Select/ToggleMessage").GetComponent<Toggle>();
        m_togMessage.onValueChanged.AddListener((bool bSelect) =>
        {
            // When the message tab opens, the board owner is set to the local player before the
            // panel is enabled, so the panel shows this account's messages.
            if (bSelect)
            {
                LeaveMessageMgr.Instance().CurOwner = AccountInfoMgr.Instance().PlayerID;
            }

            LeaveMessagePanel.Instance().SetEnable(bSelect);
        });

        m_togPhoto = transform.Find("one/Select/TogglePhoto").GetComponent<Toggle>();
        m_togPhoto.onValueChanged.AddListener((bool bSelect) =>
        {
            PersonPhotoPanel.Instance().SetEnable(bSelect);
        });

        m_togCharm = transform.Find("one/Select/ToggleCharm").GetComponent<Toggle>();
        m_togCharm.onValueChanged.AddListener((bool bSelect) =>
        {
            PersonCharmPanel.Instance().SetEnable(bSelect);
        });


        Button btnReturn = transform.Find("ButtonReturn").GetComponent<Button>();
        btnReturn.onClick.AddListener(() =>
        {
            // With false the tab argument is not used: the money handler is removed and the object
            // is hidden, and OnDisable then turns the toggles off.
            SetEnable(false, PageTab.PageTab_Person);
            MainPanel.Instance().SetEnable(true);
        });

        // Starts with every toggle off. Unity's Toggle raises onValueChanged only when the value
        // actually changes, so toggles that are already off fire nothing here.
        _initOpen();

    }

    void _initOpen()
    {
        m_togPerson.isOn = false;
        m_togGame.isOn = false;
        m_togMessage.isOn = false;
        m_togPhoto.isOn = false;
        m_togCharm.isOn = false;
    }

    void OnDisable()
    {
        _initOpen();
    }

    /// <summary>
    /// Selects one tab by writing isOn on all five toggles. Each change fires that toggle's
    /// listener, so the matching child panel is enabled and the others are disabled. For example,
    /// PageTab_Game from an all-off state turns only m_togGame on and shows only the game panel.
    /// </summary>
    void RefreshShowPanel( PageTab eTab)
    {
        // When leave messages are switched off in ProtoManager, the message toggle is hidden and a
        // request for that tab falls back to the person tab.
        if (Singleton<ProtoManager>.instance.LeaveMessageActive == false)
        {
            m_togMessage.gameObject.SetActive(false);

            if (eTab == PageTab.PageTab_Message)
            {
                eTab = PageTab.PageTab_Person;
            }
        }

        switch (eTab)
        {
            // Leaves the toggles and child panels as they are.
            case PageTab.PageTab_Old:
                break;
            case PageTab.PageTab_Person:
                m_togPerson.isOn = true;
                m_togGame.isOn = false;
                m_togMessage.isOn = false;
                m_togPhoto.isOn = false;
                m_togCharm.isOn = false;
                break;
            case PageTab.PageTab_Game:
                m_togPerson.isOn = false;
                m_togGame.isOn = true;
                m_togMessage.isOn = false;
                m_togPhoto.isOn = false;
                m_togCharm.isOn = false;
                break;
            case PageTab.PageTab_Message:
                m_togPerson.isOn = false;
                m_togGame.isOn = false;
                m_togMessage.isOn = true;
                m_togPhoto.isOn = false;
                m_togCharm.isOn = false;
                break;
            case PageTab.PageTab_Photo:
                m_togPerson.isOn = false;
                m_togGame.isOn = false;
                m_togMessage.isOn = false;
                m_togPhoto.isOn = true;
                m_togCharm.isOn = false;
                break;
            case PageTab.PageTab_Charm:
                m_togPerson.isOn = false;
                m_togGame.isOn = false;
                m_togMessage.isOn = false;
                m_togPhoto.isOn = false;
            // If charm is already selected, assigning true changes nothing and raises no event, so
            // the charm panel is enabled directly instead.
            if (m_togCharm.isOn)
            {
                PersonCharmPanel.Instance().SetEnable(true);
            }
            else
            {
                m_togCharm.isOn = true;
            }
                
                break;
            default:
                // Any other tab value selects nothing and only logs an error.
                Debug.LogError("error pageTab is " + eTab);
                break;
        }
    }


    void Start()
    {
        GameDefine.UIScreenReset(transform);
    }

    public void SetUIDepth(int nDepth)
    {
        // Passes the order on to the UIDepth component found in Awake.
        m_dtp.SetOrder(nDepth);
    }


    /// <summary>
    /// Instantiates the prefab at the Resources path, adds component T, parents it to m_tfParent
    /// and leaves it inactive until its tab toggle turns on.
    /// </summary>
    void AddChildPanel<T>(string strPanelName) where T:Component
    {
        GameObject goPanel = Instantiate(Resources.Load(strPanelName) as GameObject);
        goPanel.AddComponent<T>();
        // SetParent keeps the world transform by default and rewrites the local values. The
        // prefab's local position, scale and rotation are therefore read first and put back after
        // parenting.
        Vector3 posLocal = goPanel.transform.localPosition;
        Vector3 vecScale = goPanel.transform.localScale;
        Vector3 vecEuler = goPanel.transform.localEulerAngles;
        goPanel.transform.SetParent(m_tfParent);
        goPanel.transform.localScale = vecScale;
        goPanel.transform.localPosition = posLocal;
        goPanel.transform.localEulerAngles = vecEuler;
        goPanel.SetActive(false);
    }

    public void SetEnable(bool bEnable)
    {
        // Opens or closes the screen on the person tab.
        SetEnable(bEnable, PageTab.PageTab_Person);
    }

    /// <summary>
    /// Raises this panel above the rank panel, then subscribes to money changes, once even when
    /// opened again while open. The handler is removed on close so a hidden panel gets no updates.
    /// </summary>
    public void SetEnable(bool bEnable, PageTab eTab)
    {
        if (bEnable)
        {
            SetUIDepth(GameDefine.PANEL_HIGH_ORDER);
            RankInfoPanel.Instance().SetUIDepth(GameDefine.PANEL_LOW_ORDER);
            RefreshShowPanel(eTab);
            AccountInfoMgr.Instance().m_eventMoneyChange -= RefreshMoney;
            AccountInfoMgr.Instance().m_eventMoneyChange += RefreshMoney;
            RefreshMoney();
        }
        else
        {
            AccountInfoMgr.Instance().m_eventMoneyChange -= RefreshMoney;
        }

        gameObject.SetActive(bEnable);
    }

    /// <summary>
    /// Reads all three balances from AccountInfoMgr. It is called once on open and then on every
    /// money change event while the panel is open.
    /// </summary>
    void RefreshMoney()
    {
        m_textMoney.text = AccountInfoMgr.Instance().Money.ToString();
        m_textGold.text = AccountInfoMgr.Instance().Gold.ToString();
        m_textToken.text = AccountInfoMgr.Instance().Token.ToString();
    }

}
