/// <summary>
/// Called with the decoded Data of a received message.
/// </summary>
public delegate void ProtocolDelegate(object data);

/// <summary>
/// One protocol message: turns its Data into bytes and back, and hands received Data to its
/// listeners.
/// </summary>
public interface IProtocol
{
    void AddReceiveListener(ProtocolDelegate p);
    void RemoveReceiveListener(ProtocolDelegate p);
    void Process(object data);
    byte[] Marshal(object data);
    object Unmarshal(byte[] stream);
}
