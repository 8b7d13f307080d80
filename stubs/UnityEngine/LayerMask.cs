// Part of the engine stand-in (stubs/UnityEngine): LayerMask.NameToLayer. Unity's built-in layers keep
// their numbers; any other name gets the next free user layer (8..31), as if defined in the project.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
            }
            int layer;
            if (string.IsNullOrEmpty(layerName)) return -1;
            if (s_layers.TryGetValue(layerName, out layer)) return layer;
            if (s_layers.Count >= 24) return -1;
            return s_layers[layerName] = 8 + s_layers.Count;
        }
    }
}
