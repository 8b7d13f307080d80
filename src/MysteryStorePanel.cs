/*
 * Runs the mystery store window. Opening it clears the login-time marker and the red-dot flag,
 * then asks the server for the shop. MysteryStoreMgr then raises its goods event, and Refresh
 * rebuilds the grid from entries sorted by shop id, one MysteryGoodItem per entry. A slot's buy
 * button calls OpenBuySurePanel, which stores the purchase and shows the confirmation, the gold
 * recharge prompt or a notice. Confirming sends the buy request with the stored id, and recharging
 * opens BuyGoldPanel and closes this window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class MysteryStorePanel : UIPanel
{
    private static MysteryStorePanel m_instance;

    private Transform m_tfPGoods;               // 商品父物体
    private RectTransform m_rectPGoods;
    private GridLayoutGroup m_glg;
    private GameObject m_goodItem;              // 商品
    private Image m_imgRefreshMoneyIcon;        // 刷新消耗的货币
    private Text m_textTime;                    // 下次刷新时间
    private Text m_textRefreshMoney;            // 刷新货币数量
    private Text m_textStoreExplain;            // 神秘商人说明
    private Button m_btnClose;                  // 关闭按钮
    private Button m_btnHandRefresh;            // 手动刷新按钮

    /// <summary>
    /// Set when goods arrive while the window is inactive and cleared when it opens. Read through
    /// NeedShowRedDot.
    /// </summary>
    private bool m_bShowRedDot;                 // 界面右上角红点是否需要显示

    private Transform m_tfBuySurePanel;         // 购买确认面板
    private Text m_textBuyInfo;                 // 提示货币
    private Image m_imgMoneyIcon;               // 货币图标
    private Text m_textBuyGoodName;             // 提示购买商品名称
    private Button m_btnBuyConfirm;             // 确认购买按钮
    private Button m_btnBuyCancel;              // 取消购买按钮

    private Transform m_tfChargeSurePanel;      // 充值确认面板
    private Text m_textMoneyName;               // 缺少的货币类型
    private Button m_btnCharge;                 // 充值按钮
    private Button m_btnChargeConfirm;          // 确认充值按钮

    /// <summary>
    /// The purchase in progress. Stored by OpenBuySurePanel and read by HaveEnoughMoney and
    /// OnBuyConfirm.
    /// </summary>
    private UInt16 m_uShopId;
    private UInt16 m_uMoneyAmount;
    /// <summary>
    /// Currency type of that purchase. Values other than money, gold and token are item ids.
    /// </summary>
    private int m_moneyType;

    void Awake()
    {
        m_instance = this;

        m_btnClose = transform.Find("BackGround/ButtonClose").GetComponent<Button>();
        m_btnClose.onClick.AddListener(Close);
        m_textStoreExplain = transform.Find("BackGround/ImgExplain/Text").GetComponent<Text>();
        m_textTime = transform.Find("BackGround/Bottom/Time").GetComponent<Text>();
        m_btnHandRefresh = transform.Find("BackGround/Bottom/BtnRefresh").GetComponent<Button>();
        m_btnHandRefresh.onClick.AddListener(OnHandRefresh);
        m_imgRefreshMoneyIcon = transform.Find("BackGround/Bottom/BtnRefresh/Image").GetComponent<Image>();
        m_textRefreshMoney = transform.Find("BackGround/Bottom/BtnRefresh/Image/Text").GetComponent<Text>();

        m_tfPGoods = transform.Find("BackGround/Goods/ScrollView/Viewport/Content").transform;
        m_rectPGoods = m_tfPGoods.GetComponent<RectTransform>();
        m_glg = m_tfPGoods.GetComponent<GridLayoutGroup>();
        // Child 0 is the hidden template: ClearItemParent keeps it and RefreshGoodItems clones it.
        m_goodItem = m_tfPGoods.GetChild(0).gameObject;
        m_goodItem.gameObject.SetActive(false);

        m_tfBuySurePanel = transform.Find("BackGround/BuySurePanel");
        m_tfBuySurePanel.gameObject.SetActive(false);
        m_textBuyInfo = transform.Find("BackGround/BuySurePanel/BuyInfo").GetComponent<Text>();
        m_imgMoneyIcon = transform.Find("BackGround/BuySurePanel/BuyInfo/MoneyIcon").GetComponent<Image>();
        m_textBuyGoodName = transform.Find("BackGround/BuySurePanel/BuyInfo/MoneyIcon/Text").GetComponent<Text>();
        m_btnBuyConfirm = transform.Find("BackGround/BuySurePanel/BtnConfirm").GetComponent<Button>();
        m_btnBuyConfirm.onClick.AddListener(OnBuyConfirm);
        m_btnBuyCancel = transform.Find("BackGround/BuySurePanel/BtnCancel").GetComponent<Button>();
        m_btnBuyCancel.onClick.AddListener(OnBuyCancel);

        m_tfChargeSurePanel = transform.Find("BackGround/ChargePanel");
        m_tfChargeSurePanel.gameObject.SetActive(false);
        m_textMoneyName = transform.Find("BackGround/ChargePanel/BuyInfo").GetComponent<Text>();
        m_btnChargeConfirm = transform.Find("BackGround/ChargePanel/BtnConfirm").GetComponent<Button>();
        m_btnChargeConfirm.onClick.AddListener(OnChargeConfirm);
        m_btnCharge = transform.Find("BackGround/ChargePanel/BtnCharge").GetComponent<Button>();
        m_btnCharge.onClick.AddListener(OnCharge);

        // The event can fire while the window is hidden, which is what raises the red-dot flag.
        MysteryStoreMgr.Instance().m_eventRefreshMysteryGoods += new MysteryStoreMgr.RefreshMysteryGoods(Refresh);
    }

    public static MysteryStorePanel Instance()
    {
        return m_instance;
    }


    void Start()
    {
        GameDefine.UIScreenReset(this.transform);
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);

        if(bEnable)
        {
            // Opening the window counts as seeing the goods, so the red dot is dropped before new
            // data is requested.
            AccountInfoMgr.Instance().MysteryLoginTime = string.Empty;
            m_bShowRedDot = false;
            ServerMsgMgr.Instance().SecretShop();
        }
    }

    void OnDestroy()
    {
        MysteryStoreMgr.Instance().m_eventRefreshMysteryGoods -= new MysteryStoreMgr.RefreshMysteryGoods(Refresh);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void Close()
    {
        SetEnable(false);
    }

    /// <summary>
    /// 刷新界面显示
    /// </summary>
    private void Refresh(MysteryGoods data)
    {
        // Sorted ascending by shop id, so slot order does not depend on the order the server
        // sends.
        List<msg_class.shopitems> items = data.ShopItems.OrderBy(a => a.shopid).ToList();
        // Any open dialog is closed, since the grid it was opened from is rebuilt below.
        m_tfBuySurePanel.transform.gameObject.SetActive(false);
        m_tfChargeSurePanel.transform.gameObject.SetActive(false);

        if (!gameObject.activeSelf)
        {
            m_bShowRedDot = true;
        }

        RefreshText(data.NextRefreshTime, data.HandRefreshMoneyAmount);
        RefreshGoodItems(items, data.BuyShopIds);
    }

    /// <summary>
    /// 手动刷新
    /// </summary>
    private void OnHandRefresh()
    {
        ServerMsgMgr.Instance().RefreshShop();
    }

    /// <summary>
    /// 刷新文字
    /// </summary>
    private void RefreshText(UInt16 nextRefreshTime, UInt16 handRefreshMoney)
    {
        string strDay = string.Empty;
        // Compares the current hour with the refresh hour. At 15 with a refresh hour of 12 it
        // reads tomorrow; at 12 or earlier there is no prefix.
        strDay = DateTime.Now.Hour > nextRefreshTime ? "明日" : string.Empty;
        m_textTime.text = "下一次刷新时间：" + strDay + nextRefreshTime.ToString() + "点整";
        m_textRefreshMoney.text = handRefreshMoney.ToString();
    }

    /// <summary>
    /// 刷新商品状态
    /// </summary>
    /// <param name="buyShopIds">已购买的商品编号</param>
    private void RefreshGoodItems(List<msg_class.shopitems> itemsData, List<UInt16> buyShopIds)
    {        
        // Destroy takes effect at the end of the frame, so the old slots are still children while
        // the new ones are added.
        ClearItemParent();
        for (int i = 0; i < itemsData.Count; i++)
        {
            GameObject go = GameObject.Instantiate(m_goodItem);
            // SetParent keeps world position here, which is why scale and local position are reset
            // right after. The grid layout then arranges the slots.
            go.transform.SetParent(m_tfPGoods);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.gameObject.SetActive(true);
            go.transform.gameObject.GetComponent<MysteryGoodItem>().Refresh(itemsData[i], buyShopIds);
        }

        // The width is the 0 that ClearItemParent just set; only the height is computed.
        float newContentWidth = m_rectPGoods.sizeDelta.x;
        // Rows are rounded up. Cells of 200 with spacing 10 and 7 goods in 3 columns give (200 +
        // 10) * 3 = 630.
        float newContentHeight = (m_glg.cellSize.y + m_glg.spacing.y) * Mathf.Ceil((float)itemsData.Count / m_glg.constraintCount);
        m_rectPGoods.sizeDelta = new Vector2(newContentWidth, newContentHeight);
    }
        
    /// <summary>
    /// 加载货币图标
    /// </summary>
    private void LoadIconRes(Image iconImage, int resIconId)
    {
        // Works like MysteryGoodItem.LoadMoneyIcon: the image is shown at once and gets a sprite
        // only if the callback yields a Texture2D.
        Protoitem data = Singleton<ProtoManager>.instance.ProtoItemTable.get(resIconId);
        if (data != null)
        {
            ResLoadMgr.Instance().LoadRes(data.icon, BundleResType.BundleResType_Icon, delegate(BundleRes br)
            {
                Texture2D tex = br.m_resObj as Texture2D;
                if (tex == null)
                {
                    return;
                }
                iconImage.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            });
            iconImage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 界面显示红点即将打开
    /// </summary>
    public bool NeedShowRedDot()
    {
        // True only when goods arrived while the window was inactive and it has not been opened
        // since.
        return m_bShowRedDot;
    }

    /// <summary>
    /// 清除商品
    /// </summary>
    private void ClearItemParent()
    {
        // Starts at 1 to keep the template at child 0.
        for (int i = 1; i < m_tfPGoods.childCount; i++)
        {
            Destroy(m_tfPGoods.transform.GetChild(i).gameObject);
        }
        m_rectPGoods.sizeDelta = new Vector2(0f, 0f);
    }

    /// <summary>
    /// 打开购买确认窗口
    /// </summary>
    public void OpenBuySurePanel(UInt16 shopId, UInt16 moneyAmount, int moneyIconId, string goodName)
    {
        m_uShopId = shopId;
        m_uMoneyAmount = moneyAmount;
        m_moneyType = moneyIconId;

        // The fields are stored first because HaveEnoughMoney reads them.
        if (HaveEnoughMoney())
        {
            m_textBuyInfo.text = "你确定花费  " + moneyAmount;
            LoadIconRes(m_imgMoneyIcon, moneyIconId);
            m_textBuyGoodName.text = "购买" + goodName + "？";
            m_tfBuySurePanel.transform.gameObject.SetActive(true);
        }
        else
        {
            // Only a gold shortfall offers recharge. Every other currency shows a notice and opens
            // no dialog.
            if (m_moneyType == (int)PriceType.PriceType_Gold)
            {
                m_tfChargeSurePanel.transform.gameObject.SetActive(true);
            }
            else
            {
                NoticeMgr.Instance().Notice("道具不足，无法购买");
                return;
            }
        }
    }

    /// <summary>
    /// 打开充值确认窗口
    /// </summary>
    public void OpenBuyChargePanel()
    {
        m_tfChargeSurePanel.transform.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// 购买确认按钮
    /// </summary>
    private void OnBuyConfirm()
    {
        // Uses the id stored when the dialog opened. The dialog closes without waiting for a
        // reply.
        ServerMsgMgr.Instance().SecretShopBuy(m_uShopId);
        m_tfBuySurePanel.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 购买取消按钮
    /// </summary>
    private void OnBuyCancel()
    {
        m_tfBuySurePanel.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 充值确认按钮点击
    /// </summary>
    private void OnChargeConfirm()
    {
        // Only dismisses the prompt; no request is sent.
        m_tfChargeSurePanel.transform.gameObject.SetActive(false);        
    }

    /// <summary>
    /// 充值按钮
    /// </summary>
    private void OnCharge()
    {
        // Opens the gold purchase panel and closes this window entirely.
        BuyGoldPanel.Instance().SetEnable(true);
        m_tfChargeSurePanel.transform.gameObject.SetActive(false);
        Close();
    }

    private bool HaveEnoughMoney()
    {
        // Each branch compares a balance with the stored price, so 80 gold against a price of 80
        // is enough and 79 is not. Unknown types fall through to an inventory count by item id.
        if (m_moneyType == (int)PriceType.PriceType_Money)
        {
            if (AccountInfoMgr.Instance().Money >= m_uMoneyAmount)
            {
                return true;
            }
        }
        else if (m_moneyType == (int)PriceType.PriceType_Gold)
        {
            if (AccountInfoMgr.Instance().Gold >= m_uMoneyAmount)
            {
                return true;
            }
        }
        else if (m_moneyType == (int)PriceType.PriceType_Token)
        {
            if (AccountInfoMgr.Instance().Token >= m_uMoneyAmount)
            {
                return true;
            }
        }
        else
        {
            int itemCount = ItemsMgr.Instance().GetItemCount(m_moneyType);
            if (itemCount >= m_uMoneyAmount)
            {
                return true;
            }
        }

        return false;
    }
}
