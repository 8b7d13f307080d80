using System;
using System.Collections.Generic;

/// <summary>
/// The mystery shop as the server last sent it.
/// </summary>
public class MysteryGoods
{
    public List<msg_class.shopitems> ShopItems;
    public UInt16 NextRefreshTime;          // 下次刷新的整点
    public UInt16 HandRefreshMoneyAmount;   // 手动刷新消耗
    public List<UInt16> BuyShopIds;         // 已购买的商品编号
}
