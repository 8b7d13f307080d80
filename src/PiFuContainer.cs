using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skin of the skin panel: its name, and a flag while the account owns it; a click shows the skin.
/// </summary>
public class PiFuContainer : MonoBehaviour
{
    private Text m_textName;
    private Transform m_tfOwnFlag;
    private Protoskin m_data;

    void Awake()
    {
        m_textName = transform.Find("Name").GetComponent<Text>();
        m_tfOwnFlag = transform.Find("Flag");
        GetComponent<Button>().onClick.AddListener(() => ChildPifuPanel.Instance().SetData(m_data));
    }

    public void SetData(Protoskin data)
    {
        m_data = data;
        m_textName.text = data.name;
        RefreshFlag();
    }

    public void RefreshFlag()
    {
        if (m_data == null)
        {
            return;
        }
        m_tfOwnFlag.gameObject.SetActive(AccountInfoMgr.Instance().IsHasSkin(m_data.id) || AccountInfoMgr.Instance().IsHasSkin(m_data.limit_id));
    }

    // 0 until it has data.
    public int GetDataID()
    {
        return m_data == null ? 0 : m_data.id;
    }

    public int GetTimerLimitID()
    {
        return m_data == null ? 0 : m_data.limit_id;
    }

    // Rows of four, 530 apart.
    public void SetIndexPos(int nIndex)
    {
        transform.localPosition = new Vector3(nIndex % 4 * 530, -(nIndex / 4) * 530, 0);
    }

    public void SetEnable(bool bEnable)
    {
        gameObject.SetActive(bEnable);
    }
}
