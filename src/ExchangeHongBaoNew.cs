/// <summary>
/// One line of the red-packet ticker: who exchanged how many yuan.
/// </summary>
public class ExchangeHongBaoNew
{
    public string roleName;
    public uint exchangermb;
}
