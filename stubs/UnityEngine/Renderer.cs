// Part of the engine stand-in (stubs/UnityEngine): Renderer and Material, plain holders (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] int m_SortingOrder;
        [SerializeField] Material[] m_Materials = new Material[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        /// <summary>
        /// The materials and material getters give the stored array and its first entry themselves
        /// (null when empty), while Unity's getters give this renderer its own copies of the shared
        /// materials on first access.
        /// </summary>
        public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }

        public Material material
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }
    }

    // Keeps the properties set on it; every material starts with a white "_Color", as the default shader has.
    public class Material : Object
    {
        readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

        internal Material() { m_colors["_Color"] = Color.white; }

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, Color> kv in source.m_colors) m_colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in source.m_floats) m_floats[kv.Key] = kv.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public bool HasProperty(string propertyName) { return m_colors.ContainsKey(propertyName) || m_floats.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color value) { m_colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.clear; }
        public void SetFloat(string propertyName, float value) { m_floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float f; return m_floats.TryGetValue(propertyName, out f) ? f : 0f; }
    }
}
