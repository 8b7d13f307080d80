/*
 * Controls one reward node on the activity progress bar. SetData looks up the reward entry, and
 * Refresh shows its required activity value and loads its gift icon asynchronously. RefreshState
 * asks DailyMissonMgr for the node's state: a claimable reward shows the flag and plays the
 * "actbox" animation, and any other state freezes it at its first frame. A click hands the entry
 * and the last computed state to ActiveRewardPanel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>  
/// 名字：ProgressNode
/// 描述：活跃度进度条节点
/// 创建时间：2016年03月26日  
/// </summary>

public class ProgressNode : MonoBehaviour
{
    Protoactive_reward m_ptData;
    Button m_btn;
    Image m_img;
    Text m_textScore;
    eActiveItemState m_eState;
    Transform m_tfFlag;
    Animation m_anima;
    void Awake()
    {
        // The "Button" child carries both the Button and the Animation used by RefreshState.
        m_btn = transform.Find("Button").GetComponent<Button>();
        m_btn.onClick.AddListener(()=>
            {
              OnClick();  
            });
        m_anima = transform.Find("Button").GetComponent<Animation>();
        m_img = m_btn.GetComponent<Image>();
        m_textScore = transform.Find("Text").GetComponent<Text>();
        m_tfFlag = transform.Find("Flag");
        
    }

    public void SetData(int nIndex)
    {
        // Reward table IDs are 1-based, so node index nIndex reads entry nIndex + 1.
        m_ptData = Singleton<ProtoManager>.instance.ProtoActRewardTable.get(nIndex+1);
        Refresh();
    }

    void Refresh()
    {
        if (m_ptData == null)
        {
            return;
        }
        m_textScore.text = m_ptData.activevlue.ToString();
        // The icon arrives in a callback, and a null result leaves the current sprite in place.
        ResLoadMgr.Instance().LoadRes(m_ptData.gifticon,BundleResType.BundleResType_Icon,(BundleRes br)=>
            {
                if(br==null)
                {
                    return;
                }
                Texture2D tex = br.m_resObj as Texture2D;
                // The sprite covers the whole texture, with its pivot at the centre.
                m_img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            });
    }

    public void RefreshState()
    {
        // m_ptData must already be set by SetData.
        m_eState = DailyMissonMgr.Instance().GetRewardState(m_ptData);
        if (m_eState==eActiveItemState.eActiveItemState_can)
        {
            m_tfFlag.gameObject.SetActive(true);
            m_anima.Play("actbox");
            // Speed 1 lets a previously frozen clip run again.
            m_anima["actbox"].speed = 1;
        }
        else
        {
            m_tfFlag.gameObject.SetActive(false);
            // Rewinding to 0 and setting speed 0 holds the box on its first frame.
            m_anima["actbox"].time = 0;
            m_anima["actbox"].speed = 0;
        }
    }

    void OnClick()
    {
        // The state passed on is the one from the most recent RefreshState call, not a fresh
        // query.
        ActiveRewardPanel.Instance().SetData(m_ptData,m_eState);
        ActiveRewardPanel.Instance().SetEnable(true);
    }

    public int GetNeedValue()
    {
        // Returns 0 when SetData found no entry.
        if (m_ptData != null)
            return m_ptData.activevlue;
        else
            return 0;
    }
    
    
}
