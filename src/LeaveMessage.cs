/// <summary>
/// A guestbook message (see msg_class.leavemsg); uBoyOrGirl 0 boy, 1 girl; uDate in seconds.
/// </summary>
public class LeaveMessage
{
    /// <summary>
    /// Fields are copied as they are from the server record in the constructor, with no checks, so
    /// a null string from the server stays null here.
    /// </summary>
    public string strID;
    public ulong uPlayerID;
    public string strName;
    public uint uIcon;
    public uint uBoyOrGirl;
    public ulong uDate;
    public uint uFabulousNum;
    public string strContent;
    public bool bReply;
    public string strReplyName;
    public string strReplyContent;
    public bool bPrivate;

    public LeaveMessage(msg_class.leavemsg data)
    {
        strID = data.id;
        uPlayerID = data.playerid;
        strName = data.name;
        uIcon = data.icon;
        uBoyOrGirl = data.sex;
        uDate = data.date;
        uFabulousNum = data.fabulous;
        strContent = data.content;
        // The server sends reply and privce as numbers, and only the value 1 reads as true: 0, 2
        // or any other value gives false.
        bReply = data.reply == 1;
        strReplyName = data.replyname;
        strReplyContent = data.replycontent;
        bPrivate = data.privce == 1;
    }
}
