/// <summary>
/// Operations a guestbook row offers, as bits of the real operation: 1 delete, 2 report, 4
/// blacklist, 8 delete all of that player. The member count is the number of bits MessageItem
/// tests.
/// </summary>
public enum DP_Mode
{
    DP_Mode1 = 1,   // 自己在别人的留言板: 删除
    DP_Mode2 = 2,   // 别人在别人的留言板: 举报
    DP_Mode3 = 9,   // 自己在自己的留言板: 删除, 删除此人全部
    DP_Mode4 = 11,  // 别人在自己的留言板: 删除, 举报, 删除此人全部
}
