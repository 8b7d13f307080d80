/*
 * A wardrobe window with a close button: opening it also opens PiFuPanel, while closing it hides
 * only this panel.
 */
using UnityEngine.UI;

/// <summary>
/// The wardrobe: its page is the skin list, PiFuPanel.
/// </summary>
public class ShengYiPanel : UIPanel
{
    private static ShengYiPanel m_instance = null;

    public static ShengYiPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        transform.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => SetEnable(false));
    }

    public override void SetEnable(bool bEnable)
    {
        base.SetEnable(bEnable);
        if (bEnable)
        {
            PiFuPanel.Instance().SetEnable(true);
        }
    }
}
