using System.Collections.Generic;

/// <summary>
/// Builds the packets the chat SDK sends.
/// </summary>
public class ChatMessage
{
    /// <summary>
    /// The send packet (SDK function 21): where it goes, the text, and who sends it.
    /// </summary>
    public static string CreateMsgTextJsonStr(string appKey, string userName, string groupId, string text, string msgType)
    {
        Dictionary<string, string> packet = ChatMgr.Instance.NewDictionary();
        packet.Add("AppKey", appKey);
        packet.Add("UserName", userName);
        packet.Add("GroupId", groupId);
        packet.Add("Text", text);
        packet.Add("ConvType", msgType);
        packet.Add("FromUserName", ChatMgr.Instance.UserName());
        // 军团频道的消息带上标记
        packet.Add("ExtraValue", msgType == "corps" ? "corps" : string.Empty);
        return ChatMgr.Instance.DicToJsonString(packet);
    }
}
