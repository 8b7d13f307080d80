// Part of the engine stand-in (stubs/UnityEngine): Texture, Texture2D and Sprite, blank placeholders
// that keep their size and name (no image data).
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_width = 64, m_height = 64;

        internal Texture() { }

        public virtual int width { get { return m_width; } }
        public virtual int height { get { return m_height; } }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D() { }

        /// <summary>
        /// Only the size is kept here, with no pixel data, unlike Unity, whose constructor
        /// allocates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            if (texture != null) s.name = texture.name;
            return s;
        }

        internal static Sprite Placeholder(string name)
        {
            Texture2D t = new Texture2D(64, 64);
            t.name = name;
            return Create(t, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
        }
    }
}
