/// <summary>
/// A chat message as the chat SDK reports it; Date is its time in milliseconds and Text the JSON
/// of IconID, NickName, Text and MsgMark.
/// </summary>
public class ChatRecMessage
{
    public string Date;
    public string FromUserName;
    public string ExtraValue;
    public string Text;
    public string ConvID;
    public string ConvType;
    public string GroupName;
    public string GroupOwner;
    public string GroupID;
    public string ReqType;
}
