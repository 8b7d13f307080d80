/*
 * Drives one slot of the mystery store grid. Refresh copies a server shop entry into the slot,
 * shows the owned currency and the price (red when unaffordable), fills the item view, loads the
 * currency icon and sets the buy button from the bought-id list. The buy button hands the stored
 * id, price, currency type and item name to MysteryStorePanel, which runs the confirmation. A
 * MysteryStoreMgr buy-state event, subscribed in Awake and removed in OnDestroy, marks the
 * matching slot as bought and re-checks affordability on every slot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class MysteryGoodItem : MonoBehaviour
{
    private Button m_btnBuy;			// 购买按钮
    private Image m_imgMoneyIcon;		// 购买所用货币
    private Text m_textMoneyAmount;		// 货币数量
    private Text m_textBuyText;			// 按钮文字
    private Text m_textHaveMoneyAmount;	// 拥有的货币

    /// <summary>
    /// Compared against the bought-id list and the buy-state event, and sent to the panel on
    /// purchase.
    /// </summary>
    private UInt16 m_shopId;			// 编号，用于服务器
    private UInt16 m_uMoneyType;		// 购买所用货币种类
    /// <summary>
    /// Holds data.moneytype. It is passed on both as an icon id and as the type the panel checks
    /// balances against.
    /// </summary>
    private UInt16 m_moneyIconId;		// 购买所用货币图标
    private UInt16 m_moneyAmount;		// 购买所需货币数量
    /// <summary>
    /// Cached by RefreshHaveMoneyAmount and read by RefreshBuyMoney, so the balance must be
    /// refreshed before the price.
    /// </summary>
    private int m_nHaveMoneyAmount;		// 玩家拥有的货币数量
    private string m_strGoodName;		// 物品名称，用于提示购买确认
    private UIItem m_UIItem;			// 物品

    void Awake()
    {
        m_btnBuy = transform.Find("BtnBuy").GetComponent<Button>();
        m_btnBuy.onClick.AddListener(BuyGood);
        // Disabled until RefreshBuyBtnState decides from the bought-id list, so a slot that was
        // never filled cannot be clicked.
        m_btnBuy.interactable = false;
        m_textBuyText = transform.Find("BtnBuy/Text").GetComponent<Text>();

        m_imgMoneyIcon = transform.Find("Money/MoneyIcon").GetComponent<Image>();
        m_textMoneyAmount = transform.Find("Money/Amount").GetComponent<Text>();
        m_textHaveMoneyAmount = transform.Find("Money/HaveMoneyAmount").GetComponent<Text>();

        m_UIItem = transform.Find("UIItem").transform.GetComponent<UIItem>();

        MysteryStoreMgr.Instance().m_eventRefreshBuyState += new MysteryStoreMgr.RefreshBuyState(RefreshOneGoodBuyState);
    }

    void OnDestroy()
    {
        MysteryStoreMgr.Instance().m_eventRefreshBuyState -= new MysteryStoreMgr.RefreshBuyState(RefreshOneGoodBuyState);
    }

    /// <summary>
    /// 刷新商品状态
    /// </summary>
    /// <param name="buyShopIds">已购买的商品列表</param>
    public void Refresh(msg_class.shopitems data, List<UInt16> buyShopIds)
	{
        // A null entry leaves the slot as it was, including a disabled button if the slot was
        // never filled.
        if (data == null)
        {
            return;
        }

        m_shopId = data.shopid;
        m_moneyIconId = data.moneytype;
        m_moneyAmount = data.moneynum;

        // The balance is read first so that the price colour is compared against the current
        // amount.
        RefreshHaveMoneyAmount(data.moneytype);
        RefreshBuyMoney(data.moneynum);
        RefreshGood((int)data.itemid, (int)data.itemnum);

        LoadMoneyIcon(m_imgMoneyIcon, data.moneytype);
        RefreshBuyBtnState(buyShopIds);
    }

    /// <summary>
    /// 购买
    /// </summary>
    private void BuyGood()
    {
        MysteryStorePanel.Instance().OpenBuySurePanel(m_shopId, m_moneyAmount, m_moneyIconId,  m_strGoodName);
    }

    /// <summary>
    /// 显示购买需要的货币数量
    /// </summary>
    /// <param name="money">货币数量</param>
    private void RefreshBuyMoney(UInt16 money)
    {
        // For example, owning 50 with a price of 80 shows 80 in red, while owning exactly 80 shows
        // it in white.
        if (m_nHaveMoneyAmount < money)
        {
            m_textMoneyAmount.text = "<color=#FF0000FF>" + money.ToString() + "</color>";
        }
        else
        {
            m_textMoneyAmount.text = "<color=#FFFFFFFF>" + money.ToString() + "</color>";
        }
    }

    /// <summary>
    /// 商品信息
    /// </summary>
    private void RefreshGood(int nID, int goodNum)
    {
		Protoitem data = ItemsMgr.Instance().GetItemData(nID);
		// An unknown item id leaves the item view and m_strGoodName unchanged, so the confirmation
		// would carry the previous name or null.
		if(data == null)
		{
			return;
		}
        m_strGoodName = data.name;
        m_UIItem.SetItemData(goodNum, data);
    }

    /// <summary>
    /// 加载货币图标
    /// </summary>
    private void LoadMoneyIcon(Image iconImage, int resIconId)
    {        
        Protoitem data = Singleton<ProtoManager>.instance.ProtoItemTable.get(resIconId);
        if (data != null)
        {
            // The texture arrives in a callback. The image is shown right away but only receives a
            // sprite, pivoted at the centre, if the loaded object is a Texture2D.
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
    /// 刷新按钮状态
    /// </summary>
    private void RefreshBuyBtnState(List<UInt16> buyShopIds)
    {
        // buyShopIds must not be null. The check uses the shop id set earlier in Refresh.
        if (buyShopIds.Contains(m_shopId))
        {
            m_textBuyText.text = "已购买";
            m_btnBuy.interactable = false;
        }
        else
        {
            m_textBuyText.text = "购买";
            m_btnBuy.interactable = true;
        }
    }

    /// <summary>
    /// 刷新一个商品状态
    /// </summary>
    private void RefreshOneGoodBuyState(UInt16 shopId)
    {        
        if (shopId == m_shopId)
        {
            m_textBuyText.text = "已购买";
            m_btnBuy.interactable = false;
        }
        // Any purchase can change balances, so every slot refreshes its owned amount and its price
        // colour, not just the bought one.
        RefreshHaveMoneyAmount(m_moneyIconId);
        RefreshBuyMoney(m_moneyAmount);
    }

    /// <summary>
    /// 刷新玩家拥有货币的数量
    /// </summary>
    private void RefreshHaveMoneyAmount(UInt16 moneyID)
    {
        // The three built-in currencies show no owned amount. Any other type is treated as an item
        // id and counted in the inventory.
        switch (moneyID)
        {
            case (ushort)PriceType.PriceType_Money:
                m_nHaveMoneyAmount = AccountInfoMgr.Instance().Money;
                m_textHaveMoneyAmount.text = string.Empty;
                break;
            case (ushort)PriceType.PriceType_Gold:
                m_nHaveMoneyAmount = AccountInfoMgr.Instance().Gold;
                m_textHaveMoneyAmount.text = string.Empty;
                break;
            case (ushort)PriceType.PriceType_Token:
                m_nHaveMoneyAmount = AccountInfoMgr.Instance().Token;
                m_textHaveMoneyAmount.text = string.Empty;
                break;
            default:
                {
                    m_nHaveMoneyAmount = ItemsMgr.Instance().GetItemCount(moneyID);
                    // An item balance of 0 shows nothing, while 12 shows as (12).
                    if (m_nHaveMoneyAmount == 0)
                    {
                        m_textHaveMoneyAmount.text = string.Empty;
                    }
                    else
                    {
                        m_textHaveMoneyAmount.text = "(" + m_nHaveMoneyAmount.ToString() + ")";
                    }                    
                }
                break;
        }
    }
}
