// Stand-in for the BestHTTP plug-in's JSON reader: Decode turns a JSON text into the plain objects
// BestHTTP gives (Dictionary<string, object>, List<object>, double, string, bool, null).
using System.Collections.Generic;
using System.Text.Json;

namespace BestHTTP.JSON
{
    public class Json
    {
        // null for a text that is not JSON, as BestHTTP.
        public static object Decode(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return Convert(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dic = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = Convert(p.Value);
                    return dic;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
