// Part of the engine stand-in (stubs/UnityEngine): Text. Its preferred size is a plain estimate from
// the characters (wide ones count a full font size, others half), wrapped at the rect's width.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] bool m_RichText = true;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }

        public virtual float preferredWidth
        {
            get
            {
                float max = 0f;
                foreach (string line in Plain().Split('\n')) max = Math.Max(max, LineWidth(line));
                return max;
            }
        }

        public virtual float preferredHeight
        {
            get
            {
                RectTransform rt = rectTransform;
                float wrap = rt != null ? rt.sizeDelta.x : 0f;
                int lines = 0;
                foreach (string line in Plain().Split('\n'))
                    lines += wrap > 0f ? Math.Max(1, (int)Math.Ceiling(LineWidth(line) / wrap)) : 1;
                return lines * m_FontSize * 1.2f;
            }
        }

        /// <summary>
        /// Only b, i, color and size tags are stripped here; Unity's rich text also reads material
        /// and quad tags, which this estimate counts as characters.
        /// </summary>
        string Plain() { return m_RichText ? Regex.Replace(m_Text, "</?(b|i|color|size)(=[^>]*)?>", "") : m_Text; }

        float LineWidth(string line)
        {
            float width = 0f;
            foreach (char c in line) width += c >= 0x2E80 ? m_FontSize : m_FontSize * 0.5f;
            return width;
        }
    }
}
