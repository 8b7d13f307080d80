/// <summary>
/// Shows a picture.
/// </summary>
public class ImageShowPanel : UIPanel
{
    private static ImageShowPanel m_instance = null;

    /// <summary>
    /// This gives null until Awake has run, and after that the last panel to wake.
    /// </summary>
    public static ImageShowPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
    }
}
