/// <summary>
/// Holds one activity entry's id, start and end server timestamps, mode, and active flag.
/// </summary>
public class FireActivety
{
    public ushort uID;			                         //编号
    public uint uStartTime;		                         //开始时间
    public uint uEndTime;			                     //结尾时间
    public ushort uModel;                                  //模式
    public bool bActive;

    public FireActivety()
    {
       
    }
}
