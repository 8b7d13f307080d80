/// <summary>
/// A message body or record that writes its fields to, and reads them from, an OctetsStream.
/// </summary>
public interface IMarshal
{
    OctetsStream Marshal(OctetsStream os);
    OctetsStream Unmarshal(OctetsStream os);
}
