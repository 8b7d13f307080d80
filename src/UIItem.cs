/*
 * Displays one item slot. SetItemData writes the count and, when the item differs from the last
 * one, its name, limit flag, and asynchronously loaded icon and quality background. A pending
 * exchange set by SetExchange is applied by DoChange, which swaps the slot to the money item and
 * plays an effect. Prominent adds quality effects, and the one effect id it keeps is removed on
 * disable or before DoChange adds its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItem : MonoBehaviour
{

    private Image m_imgIcon = null;
    private Image m_imgBg = null;
    private Text m_textNum = null;
    private Text m_textName = null;
    private Toggle m_tog = null;
    private Transform m_tfLimitFlag = null;
    private Animation m_aniShow = null;

    private int m_nNum = 0;
    private Protoitem m_data = null;

    private bool m_bExchange = false;        //是否需要置换
    private uint m_uMoney = 0;              //要置换的金钱
    private uint m_uMoneyType = 0;       //要置换的类型

    /// <summary>
    /// Background names are indexed by data.quality, so the quality must lie between 0 and 3.
    /// </summary>
    private string[] m_listBgName = new string[] { "item_bkk_0", "item_bkk_1", "item_bkk_2", "item_bkk_3" };

    /// <summary>
    /// Id of the effect kept by Prominent, 0 when there is none; OnDisable and DoChange delete it.
    /// </summary>
    private ulong m_uEffectID = 0;

    /// <summary>
    /// Raised from the toggle with the new state and the current item, which is null after
    /// SetItemData was given no item.
    /// </summary>
    public ValueChanged m_eventSelected = null;
    public delegate void ValueChanged(bool bOn, Protoitem data);

    void Awake()
    {
        m_imgIcon = transform.FindChild("Background/Icon").GetComponent<Image>();
        m_imgBg = transform.FindChild("Background").GetComponent<Image>();
        m_textNum = transform.FindChild("Label").GetComponent<Text>();
        m_textName = transform.FindChild("Name").GetComponent<Text>();

        m_tog = transform.GetComponent<Toggle>();
        m_tog.isOn = false;
        m_tog.onValueChanged.AddListener(delegate (bool bOn) {
            if(m_eventSelected != null)
            {
                m_eventSelected(bOn, m_data);
            }
        });
        // Selection clicks stay off until SetInteractable(true).
        m_tog.interactable = false;

        m_tfLimitFlag = transform.Find("Background/LimitFlag");

        m_aniShow = transform.Find("Background").GetComponent<Animation>();
    }


    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        if(m_uEffectID != 0)
        {
            UIEffectMgr.Instance().DelEffect(m_uEffectID);
            m_uEffectID = 0;
        }
        
    }

    void ResetChange()
    {
        m_bExchange = false;
        m_uMoney = 0;
        m_uMoneyType = 0;
    }
    public void SetExchange(bool bExchange, uint uMoney, uint uType)
    {
        m_bExchange = bExchange;
        m_uMoney = uMoney;
        m_uMoneyType = uType;
    }

    void ClearItem()
    {
        m_textNum.text = string.Empty;
        m_textName.text = string.Empty;
        m_imgIcon.sprite = null;
        m_imgIcon.gameObject.SetActive(false);
        m_tfLimitFlag.gameObject.SetActive(false);
    }

    public void SetItemData(int nNum, Protoitem data)
    {
        // Any pending exchange is dropped, so SetExchange must be called after SetItemData to take
        // effect.
        ResetChange();

        if (data == null)
        {
            // Forgotten, so the next item, even the same one, is shown in full again.
            m_data = null;
            ClearItem();
            return;
        }

        m_nNum = nNum;
        m_textNum.text = nNum.ToString();

        // With the same item reference only the count changes, and the icon and background are not
        // reloaded.
        if (m_data == data)
            return;

        m_data = data;
        m_textName.text = data.name;

        // The icon stays hidden until its texture loads, and it stays hidden if loading yields no
        // texture.
        m_imgIcon.gameObject.SetActive(false);
        m_tfLimitFlag.gameObject.SetActive(data.time_limit == 1);
        ResLoadMgr.Instance().LoadRes(data.icon, BundleResType.BundleResType_Icon, delegate (BundleRes br)
        {
            Texture2D texture = br.m_resObj as Texture2D;
            if (texture == null)
                return;
            m_imgIcon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            m_imgIcon.gameObject.SetActive(true);
        });

        ResLoadMgr.Instance().LoadRes(m_listBgName[data.quality], BundleResType.BundleResType_Icon, delegate (BundleRes br)
        {
            Texture2D texture = br.m_resObj as Texture2D;
            if (texture == null)
                return;
            m_imgBg.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        });
    }

    public Protoitem GetData()
    {
        return m_data;
    }

    public int GetNum()
    {
        return m_nNum;
    }

    public void SetSelect(bool bSelected)
    {
        m_tog.isOn = bSelected;
    }

    public void SetInteractable(bool bInteractable)
    {
        m_tog.interactable = bInteractable;
    }

    public void DoChange()
    {
        // SetItemData below clears m_bExchange, so a second DoChange does nothing until
        // SetExchange is called again.
        if (m_bExchange == true)
        {
            // With money type 0 the item is kept and only the effect plays.
            if (m_uMoneyType != 0)
            {
                Protoitem protoData = Singleton<ProtoManager>.instance.ProtoItemTable.get((int)m_uMoneyType);
                SetItemData((int)m_uMoney, protoData);
            }

            if (m_uEffectID != 0)
            {
                UIEffectMgr.Instance().DelEffect(m_uEffectID);
                m_uEffectID = 0;
            }

            // This effect's id is not stored, so OnDisable does not remove it.
            UIEffectMgr.Instance().AddEffect(5004, m_imgIcon.transform, Vector3.one, Vector3.zero, delegate
            {
            });
        }
    }

    public void Prominent()
    {
        // Prominent reads m_data, so SetItemData with a non-null item must be called first.
        if (m_data.quality == (byte)eColor.PURPLE)
        {
            m_uEffectID = UIEffectMgr.Instance().AddEffect(5002, m_imgIcon.transform, Vector3.one, Vector3.zero); //紫色
            m_aniShow.Play("item");
        }
        else if (m_data.quality == (byte)eColor.BRILLIANT)
        {
            m_uEffectID = UIEffectMgr.Instance().AddEffect(5003, m_imgIcon.transform, Vector3.one, Vector3.zero); //金色
            m_aniShow.Play("item");
        }
        // This effect is added on every call, and its id is not kept.
        UIEffectMgr.Instance().AddEffect(5005, m_imgIcon.transform, Vector3.one, Vector3.zero);       //通用
    }
}
