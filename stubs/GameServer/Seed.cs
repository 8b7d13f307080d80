// Part of the game server stand-in: the seed data of its state, seed.json beside the library; each
// area of the server reads its own top-level key.
using System;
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
                s_seed = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            return s_seed[key];
        }
    }
}
