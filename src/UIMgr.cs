/// <summary>
/// Opens a panel by the number that the condition table's runvalue gives.
/// </summary>
public class UIMgr
{
    private static UIMgr m_instance = null;

    public static UIMgr Instance()
    {
        // Created lazily on first use, as a plain object rather than a scene component.
        if (m_instance == null)
        {
            m_instance = new UIMgr();
        }
        return m_instance;
    }

    public void OpenPanel(int nPanel)
    {
        // 1 opens MysteryStorePanel, 2 TTGoodGiftPanel and 3 MyHongBaoPanel.
        switch (nPanel)
        {
            case 1:
                MysteryStorePanel.Instance().SetEnable(true);
                break;
            case 2:
                TTGoodGiftPanel.Instance().SetEnable(true);
                break;
            case 3:
                MyHongBaoPanel.Instance().SetEnable(true);
                break;
            // Any other number, including 0 or a negative one, opens nothing.
            default:
                break;
        }
    }
}
