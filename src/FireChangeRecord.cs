/// <summary>
/// One exchange record shown in the exchange history panel.
/// </summary>
public class FireChangeRecord
{
    public double dMoney;				    //流火煎蛋币的数量
	public string strChangeCode;			    //兑换的红包ID 和 流火可视化数据表中的ID一致
    public FireChangeRecord()
    {
        
    }
}
