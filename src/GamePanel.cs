/// <summary>
/// The panel of the match: splitting and spitting the player's balls, and quitting.
/// </summary>
public class GamePanel : UIPanel
{
    private static GamePanel m_instance;

    public static GamePanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonSplit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ServerMsgMgr.Instance().RequestDivision);
        transform.Find("ButtonSpit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ServerMsgMgr.Instance().RequestSpitSpore);
        transform.Find("ButtonQuit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate()
        {
            QuitPanel.Instance().SetEnable(true);
        });
    }

    /// <summary>
    /// Takes the focus back from the panel's pickers.
    /// </summary>
    public void ResetFocus()
    {
    }
}
