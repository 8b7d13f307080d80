/*
 * Plain data holder for a player's profile fields, levels, currencies and social counters, with no
 * behavior of its own. AndroidInterface reads sFrameID from the copy held by AccountInfoMgr.
 */
using UnityEngine;

public class ATTR
{
    public bool     bVIP;
    public short    sHeadIconID;    
    public short    sIconID;
    /// <summary>
    /// UploadHeadIconCompleted shifts this left 8 bits to form the high byte of the icon value it
    /// requests.
    /// </summary>
    public short    sFrameID;
    public sbyte    sFirstChargeState;
    public int      nMonthCardState;
    public short    sLevel;
    public int      nExp;
    public short    sAge;
    public short    sSex;
    public short    sStar; 
    public short    sGrade;
    public short    sBoxHouseLevel;
    public short    sBoxHouseExp;
    public int      nCurModifyCost;
    public int      nGold;
    public int      nMoney;
    public int      nToken;
    public int      nHongBao;
    public short    nExchangeTimes;
    public string   strName;
    public string   strID;
    public string   strArea;           // 用户地区
    public string   strSignature;
    public int      nAttention;
    public int      nFans;
    public int      nFaceScore;
    public int      nPlayCounts;

    public long     lZDId;
    public string   strZDName;
}
