using System.Collections.Generic;
using System.IO;
using LitJson;
using LuaFramework;

/// <summary>
/// One config table: the rows of ProtoData/&lt;name&gt;.json, a JSON object of rows keyed by id.
/// </summary>
public class ProtoTable<T>
{
    private Dictionary<int, T> m_dicData = new Dictionary<int, T>();

    public ProtoTable(string strName)
    {
        string strText = File.ReadAllText(AppConst.PROTO_DATA_PATH + strName + ".json");
        foreach (var i in JsonMapper.ToObject<Dictionary<string, T>>(strText))
        {
            m_dicData.Add(int.Parse(i.Key), i.Value);
        }
    }

    /// <summary>
    /// Returns the row of that id, or null for an unknown id.
    /// </summary>
    public T get(int nID)
    {
        T data;
        m_dicData.TryGetValue(nID, out data);
        return data;
    }

    /// <summary>
    /// Every row, keyed by id.
    /// </summary>
    public Dictionary<int, T> get()
    {
        return m_dicData;
    }
}
