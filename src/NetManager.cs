/// <summary>
/// The state of the connection to the room server, as the hall and the room read it.
/// </summary>
public class NetManager
{
    private static NetManager m_instance = null;

    public static NetManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new NetManager();
        }
        return m_instance;
    }

    public EOnLineState OnLineState
    {
        get
        {
            return LuaFramework.NetworkManager.Instance().RoomConnected ? EOnLineState.eOnLineState_OnLine : EOnLineState.eOnLineState_Disconnect;
        }
    }
}
