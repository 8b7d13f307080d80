/// <summary>
/// A conversation the chat SDK created; CreateConvType is "sendMsg" when you opened it, "getMsg"
/// when a message opened it.
/// </summary>
public class ChatTarget
{
    public string ConvID;
    public string ConvType;
    public string UserName;
    public string GroupID;
    public string GroupName;
    public string CreateConvType;
}
