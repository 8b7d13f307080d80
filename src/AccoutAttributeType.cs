/// <summary>
/// Keys of the account's attributes in a kv: 1xxx carry a string, 2xxx a short, 3xxx an int.
/// </summary>
public enum AccoutAttributeType
{
    AccoutAttributeType_NickName = 1001,
    AccoutAttributeType_HeadIconID = 2001,
    AccoutAttributeType_Level = 2002,
    AccoutAttributeType_Star = 2003,
    AccoutAttributeType_FirstChargeState = 2004,
    AccoutAttributeType_Grade = 2005,
    AccoutAttributeType_ExchangeTimes = 2009,
    AccoutAttributeType_HongBao = 3006,
}
