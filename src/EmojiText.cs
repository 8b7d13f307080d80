using UnityEngine.UI;

/// <summary>
/// The Text of chat bubbles, where emoji codes "[n]" stand for pictures.
/// </summary>
public class EmojiText : Text
{
    /// <summary>
    /// The width of the text laid out on one line.
    /// </summary>
    public float GetStringLength()
    {
        return preferredWidth;
    }
}
