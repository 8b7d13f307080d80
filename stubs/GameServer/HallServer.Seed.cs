// The server stand-in's seed data: seed.json (embedded), one top-level key an area.
using System.IO;
using LitJson;

namespace GameServer
{
    public partial class HallServer
    {
        /// <summary>
        /// The seed data under that top-level key.
        /// </summary>
        static JsonData Seed(string key)
        {
            using (Stream stream = typeof(HallServer).Assembly.GetManifestResourceStream("seed.json"))
            using (var reader = new StreamReader(stream))
            {
                return JsonMapper.ToObject(reader.ReadToEnd())[key];
            }
        }
    }
}
