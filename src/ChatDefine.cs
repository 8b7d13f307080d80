/// <summary>
/// Sizes and texts of the chat screen.
/// </summary>
public static class ChatDefine
{
    // The input field's limit; SendTextMessage refuses more than 30 characters.
    public const int InputStrLength = 50;
    public const float MsgItemSpacingY = 20f;
    public const float ConvItemSpacingY = 10f;
    public const float MsgTextMaxWidth = 600f;
    public const string StrNotifyDefaultTitle = "选择一个好友或频道开始聊天";
}
