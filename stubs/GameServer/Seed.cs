// Part of the game server stand-in: the seed data of its state, seed.json (embedded in the
// library); each area of the server reads its own top-level key.
using System.IO;
using LitJson;

namespace GameServer
{
    static class Seed
    {
        static JsonData s_seed;

        public static JsonData Get(string key)
        {
            if (s_seed == null)
                using (Stream stream = typeof(Seed).Assembly.GetManifestResourceStream("seed.json"))
                using (var reader = new StreamReader(stream))
                {
                    s_seed = JsonMapper.ToObject(reader.ReadToEnd());
                }
            return s_seed[key];
        }
    }
}
