/*
 * Firework picker with three parts: a current-selection button that buys and launches the chosen
 * firework, a More button that toggles a drop-down list, and a gold label. The list is built once
 * by Init from the fireworks table, and Init must run after Awake. A list button only changes the
 * selection. OnClickCur checks gold, updates the label locally and sends the request. The gold
 * label also follows the account's money-change event for the component's lifetime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using msg_class;
using System.Security.Cryptography;
using System.IO;

public class YanHuaCtrl : MonoBehaviour {
    private Button m_btnCur; // 当前选择
    private Button m_btnMore; // 看看还有什么别的烟花呀
    private Transform m_tfScrollRect;
    private Transform m_tfParent;
    private Transform m_tfTemplate;
    private Image m_imgCur;

    private Text m_textCur;
    private Text m_textLeftMoney;
    private float m_fHeight;
    private float m_fWidth;
    private bool m_bInit;
    private Dictionary<int, Protofireworks> m_dicData = new Dictionary<int, Protofireworks>();
    private Dictionary<int, Button> m_dicDrop = new Dictionary<int, Button>();
    /// <summary>
    /// Selected firework id, starting at 1; Init shows its price and icon only if the table holds
    /// that key.
    /// </summary>
    private int m_nCurSelect = 1;

    void Awake()
    {
        m_bInit = false;

        m_btnCur = transform.Find("ButtonCur").GetComponent<Button>();
        m_btnCur.onClick.AddListener(OnClickCur);
        m_imgCur = m_btnCur.GetComponent<Image>();

        m_textCur = transform.Find("ButtonCur/Label").GetComponent<Text>();
        m_textLeftMoney = transform.Find("Left/LabelNum").GetComponent<Text>();

        m_btnMore = transform.Find("ButtonMore").GetComponent<Button>();
        m_btnMore.onClick.AddListener(OnClickMore);

        m_tfScrollRect = transform.Find("Scroll View");
        m_tfParent = m_tfScrollRect.Find("Viewport/Content");
        m_tfTemplate = m_tfParent.Find("Button");
        // The template's minimum size is kept to size the scroll view once Init knows how many
        // entries there are.
        LayoutElement layoutElement = m_tfTemplate.GetComponent<LayoutElement>();
        m_fHeight = layoutElement.minHeight;
        m_fWidth = layoutElement.minWidth;
        m_tfTemplate.gameObject.SetActive(false);

        // Removed again in OnDestroy, so the handler never outlives this component.
        AccountInfoMgr.Instance().m_eventMoneyChange += OnMoneyChange;
    }

	void Start () {
	
	}

    void OnDestroy()
    {
        AccountInfoMgr.Instance().m_eventMoneyChange -= OnMoneyChange;
    }

    public void Init()
    {
        // Guard against a second build; repeating it would add duplicate buttons, and
        // m_dicDrop.Add would throw on the repeated key.
        if (m_bInit)
            return;
        m_textLeftMoney.text = AccountInfoMgr.Instance().Gold.ToString();
        m_dicData = Singleton<ProtoManager>.instance.ProtoFireWorkTable.get();
        if (m_dicData == null)
        {
            // A missing table hides the picker and builds no list; a later Init tries again.
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
        foreach (KeyValuePair<int, Protofireworks> pair in m_dicData)
        {
            GameObject go = GameObject.Instantiate<GameObject>(m_tfTemplate.gameObject);
            go.SetActive(true);
            // SetParent keeps world scale by default, which can change the local scale. Saving and
            // restoring it keeps the template's local scale.
            Vector3 lastScale = go.transform.localScale;
            go.transform.SetParent(m_tfParent);
            go.transform.localScale = lastScale;
            // Copied into a local so each click handler captures its own id instead of the loop
            // variable.
            int nLocalID = pair.Key;
            Button btn = go.GetComponent<Button>();
            btn.onClick.AddListener(()=>{OnClickButton(nLocalID);});
            Image img = go.GetComponent<Image>();
            
            Text textMoney = go.transform.Find("Label").GetComponent<Text>();
            textMoney.text = pair.Value.money.ToString();

            if (m_nCurSelect == pair.Key)
            {
                m_textCur.text = pair.Value.money.ToString();
            }
            ResLoadMgr.Instance().LoadRes(pair.Value.icon, BundleResType.BundleResType_Icon, (BundleRes br) =>
            {
                Texture2D texture = br.m_resObj as Texture2D;
                if (texture == null)
                    return;

                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

                img.sprite = sprite;
                // The selection is checked when the icon arrives, so the current button gets the
                // sprite only if this entry is still selected.
                if (m_nCurSelect == nLocalID)
                {
                    m_imgCur.sprite = sprite;
                }
            });
            
            m_dicDrop.Add(pair.Key, btn);
        }

        RectTransform rtf = m_tfScrollRect.GetComponent<RectTransform>();
        // Example: min width 100 and min height 40 with 5 fireworks give a 110 × 220 view, with 10
        // and 20 units of padding.
        rtf.sizeDelta = new Vector2(m_fWidth + 10, m_fHeight * m_dicData.Count + 20);
        m_tfScrollRect.gameObject.SetActive(false);

        m_bInit = true;
    }

    void OnMoneyChange()
    {
        m_textLeftMoney.text = AccountInfoMgr.Instance().Gold.ToString();
    }

    public void OnClickMore()
    {
        if(m_tfScrollRect.gameObject.activeSelf)
        {
            m_tfScrollRect.gameObject.SetActive(false);
        }
        else
        {
            // When opening, the list is drawn above sibling panels by moving this object to last
            // sibling.
            GamePanel.Instance().ResetFocus();
            m_tfScrollRect.gameObject.SetActive(true);
            transform.SetAsLastSibling();
        }
        // Sent up the hierarchy to any parent component with a ResetIdleTime method.
        SendMessageUpwards("ResetIdleTime");
    }

    public void OnClickCur()
    {
        m_tfScrollRect.gameObject.SetActive(false);
        // Needs Init to have loaded a table that contains m_nCurSelect, or the dictionary lookup
        // throws.
        Protofireworks pro = m_dicData[m_nCurSelect];
        if (pro.money > AccountInfoMgr.Instance().Gold)
        {
            NoticeMgr.Instance().Notice(102);
            return;
        }
        // Shows the expected balance before the server replies; the next money-change event
        // overwrites it from the account.
        m_textLeftMoney.text = (AccountInfoMgr.Instance().Gold - pro.money).ToString();
        ServerMsgMgr.Instance().RequestFirework(m_nCurSelect);
        SendMessageUpwards("ResetIdleTime");
    }

    private void OnClickButton(int nID)
    {
        // An unknown id or the current id leaves the selection unchanged; the list closes either
        // way.
        if (m_dicData.ContainsKey(nID) && m_nCurSelect != nID)
        {
            m_nCurSelect = nID;

            Button btn = m_dicDrop[nID];
            Image img = btn.GetComponent<Image>();
            // Copies the list button's sprite, which is still the template's if that icon has not
            // loaded yet.
            m_imgCur.sprite = img.sprite;

            m_textCur.text = m_dicData[nID].money.ToString();
        }

        m_tfScrollRect.gameObject.SetActive(false);
        SendMessageUpwards("ResetIdleTime");
    }

    public void LoseFocus()
    {
        m_tfScrollRect.gameObject.SetActive(false);
    }

}
