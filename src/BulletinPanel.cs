/// <summary>
/// Shows the bulletins.
/// </summary>
public class BulletinPanel : UIPanel
{
    private static BulletinPanel m_instance = null;

    /// <summary>
    /// Unlike the lazy managers, this never creates a panel; it stays null until a BulletinPanel
    /// wakes.
    /// </summary>
    public static BulletinPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
