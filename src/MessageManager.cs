using System;
using System.Collections.Generic;

/// <summary>
/// The table of every msg_class protocol by its MSGID, through which SocketBuffer hands a
/// received message to its protocol and ServerMsgMgr registers its handlers.
/// </summary>
public class MessageManager
{
    private static MessageManager m_instance;
    private Dictionary<ushort, IProtocol> m_msgs = new Dictionary<ushort, IProtocol>();

    public static MessageManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new MessageManager();
        }
        return m_instance;
    }

    private MessageManager()
    {
        foreach (Type type in typeof(MessageManager).Assembly.GetTypes())
        {
            if (type.Namespace == "msg_class" && typeof(IProtocol).IsAssignableFrom(type))
            {
                ushort msgId = (ushort)type.GetField("MSGID").GetValue(null);
                m_msgs[msgId] = (IProtocol)Activator.CreateInstance(type);
            }
        }
    }

    public bool GetMsg(ushort msgId, out IProtocol handle)
    {
        return m_msgs.TryGetValue(msgId, out handle);
    }
}
