/*
 * Two UI behaviours share this file. UISwitchSkill drives a pair of buttons that turn the main
 * room player's vestment skill on or off. After either click it locks both buttons for a fixed
 * two-second cooldown, shown by a shrinking fill, and ends with a UI effect. VestmentShowPanel is
 * a single-instance horizontal carousel. SetVestmentShow clears the old slots, lays out page dots,
 * creates one slot per clothes id and loads each model asynchronously. The scroll's move-begin and
 * reset-end events then hide the name label and later refresh it and the lit dot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// Keeps its own cooldown clock in real time, so a changed Time.timeScale neither stretches nor
/// shortens the two-second lock.
/// </summary>
public class UISwitchSkill : MonoBehaviour
{
    /// <summary>
    /// Cooldown length in seconds, used by Update both for the fill amount and for deciding when to
    /// unlock.
    /// </summary>
    private const float fCD = 2.0f;
    private Image m_imgIconOpen;
    private Image m_imgIconClose;
    /// <summary>
    /// Real-time stamp taken by StartCD; Update measures elapsed time against it.
    /// </summary>
    private float m_fSkillLastTime;

    private Button m_btnOpen;
    private Button m_btnClose;
    private Image m_imgCD;
    /// <summary>
    /// True only between StartCD and EndCD; while false, Update returns at once and clicks are
    /// accepted.
    /// </summary>
    private bool m_bCD;
    /// <summary>
    /// A private copy: SetSkillData copies fields into it rather than keeping the caller's object.
    /// </summary>
    private Protoskill m_data = new Protoskill();
    void Awake()
    {
        m_fSkillLastTime = Time.realtimeSinceStartup;
        m_imgCD = transform.Find("CD").GetComponent<Image>();
        {
            Transform tf = transform.Find("Open");
            m_btnOpen = tf.GetComponent<Button>();
            m_imgIconOpen = tf.GetComponent<Image>();
            m_btnOpen.onClick.AddListener(OpenSkill);
        }
        {
            Transform tf = transform.Find("Close");
            m_btnClose = tf.GetComponent<Button>();
            m_imgIconClose = tf.GetComponent<Image>();
            m_btnClose.onClick.AddListener(CloseSkill);
            // Close starts hidden; CheckOpenClose later shows exactly one of the pair from the
            // player's state.
            tf.gameObject.SetActive(false);
        }
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (m_bCD == false)
            return;
        float fDeltaTime = Time.realtimeSinceStartup - m_fSkillLastTime;
        // Worked example: 0.5 s after StartCD the fill is 1 - 0.25 = 0.75, and at 1.5 s it is
        // 0.25. Once more than 2 s have passed, EndCD hides the image and unlocks the buttons.
        if (fDeltaTime > fCD)
        {
            m_imgCD.fillAmount = 1.0f;
            EndCD();
        }
        else
        {
            m_imgCD.fillAmount = 1.0f - Mathf.Clamp01(fDeltaTime / fCD);
        }

	}

    /// <summary>
    /// Ends any running cooldown at once; through EndCD the SwitchOK effect plays even if no
    /// cooldown was running.
    /// </summary>
    public void ResetCD()
    {
        EndCD();
    }

    /// <summary>
    /// Fields are copied one by one, then both icons load asynchronously. Each callback replaces
    /// its sprite when the texture arrives, and a result that is not a Texture2D leaves the old
    /// sprite in place.
    /// </summary>
    public void SetSkillData(Protoskill data)
    {
        m_data.id = data.id;
        m_data.icon = data.icon;
        m_data.icon_back = data.icon_back;
        m_data.info = data.info;
        m_data.name = data.name;
        m_data.cd = data.cd;
        m_data.targettpe = data.targettpe;
        m_data.targetvalue = data.targetvalue;

        ResLoadMgr.Instance().LoadRes(m_data.icon, BundleResType.BundleResType_Icon, delegate(BundleRes br)
        {
            Texture2D texture = br.m_resObj as Texture2D;
            if (texture == null)
                return;
            // The sprite covers the whole texture, with its pivot at the centre.
            m_imgIconOpen.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        });

        ResLoadMgr.Instance().LoadRes(m_data.icon_back, BundleResType.BundleResType_Icon, delegate(BundleRes br)
        {
            Texture2D texture = br.m_resObj as Texture2D;
            if (texture == null)
                return;
            m_imgIconClose.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        });
    }

    /// <summary>
    /// Only syncs the overlay's visibility with m_bCD. Called from OnEnable, it shows the overlay
    /// again on a panel re-enabled mid-cooldown, and Update resumes from the old real-time stamp.
    /// </summary>
    void CheckCD()
    {
        m_imgCD.gameObject.SetActive(m_bCD);
    }

    void StartCD()
    {
        m_bCD = true;
        m_fSkillLastTime = Time.realtimeSinceStartup;
        m_imgCD.gameObject.SetActive(true);

        // Both buttons stay locked until EndCD, so neither toggle can be sent twice within the
        // cooldown.
        m_btnClose.interactable = false;
        m_btnOpen.interactable = false;
    }

    void EndCD()
    {
        m_bCD = false;
        m_btnClose.interactable = true;
        m_btnOpen.interactable = true;
        m_imgCD.fillAmount = 1.0f;
        m_imgCD.gameObject.SetActive(false);

        // Runs on every EndCD, including the one from ResetCD.
        UIEffectMgr.Instance().AddEffect(UIEffectType.UIEffectType_SwitchOK, transform, Vector3.one, Vector3.zero, null);

    }

    /// <summary>
    /// The cooldown starts before the player check, so with no main player the buttons still lock
    /// for two seconds and nothing else happens.
    /// </summary>
    void OpenSkill()
    {
        if (m_bCD)
            return;
        StartCD();
        MainRoomPlayer player = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if(player != null)
        {
            player.UseVestmentSkill();
            // Re-reads SwitchSkillOpen so the visible button matches the player's state after the
            // call.
            CheckOpenClose();
        }
    }

    /// <summary>
    /// Mirrors OpenSkill, but calls CloseVestmentSkill.
    /// </summary>
    void CloseSkill()
    {
        if (m_bCD)
            return;
        StartCD();
        MainRoomPlayer player = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if (player != null)
        {
            player.CloseVestmentSkill();
            CheckOpenClose();
        }
    }

    /// <summary>
    /// Only one of the two buttons is visible, chosen from the player's current switch state: Open
    /// while the skill is off, Close while it is on; with no player nothing changes.
    /// </summary>
    public void CheckOpenClose()
    {
        MainRoomPlayer player = RoomPlayerMgr.Instance().GetMainRoomPlayer();
        if (player != null)
        {
            m_btnOpen.gameObject.SetActive(!player.SwitchSkillOpen);
            m_btnClose.gameObject.SetActive(player.SwitchSkillOpen);
        }
    }
    /// <summary>
    /// Re-enabling refreshes which button shows and whether the cooldown overlay shows, since
    /// neither is updated while the object is inactive.
    /// </summary>
    void OnEnable()
    {
        CheckOpenClose();
        CheckCD();
    }

    public void SetEnable(bool bEnable)
    {
        this.gameObject.SetActive(bEnable);
    }
}


/// <summary>
/// Awake stores the instance in a static field for Instance(). m_listAllInfos keeps the shown ids
/// in slot order, so a page index from the scroll maps back to a clothes id.
/// </summary>
public class VestmentShowPanel : MonoBehaviour {
    private static VestmentShowPanel m_instance;
    /// <summary>
    /// Width of one slot in content units; content width is the item count times this, e.g. 3 items
    /// give 9000.
    /// </summary>
    public float m_fVestmentItemSize = 3000f;
    /// <summary>
    /// Uniform local scale applied to every loaded model.
    /// </summary>
    private static float m_fModelScale = 20f;

    private UIHorScroll m_horScroll;
    private RectTransform m_tfContent;
    private Text m_textName;
    private Object m_objVestmentItem;
    private List<int> m_listAllInfos = new List<int>();

    /// <summary>
    /// Horizontal distance between neighbouring dot centres.
    /// </summary>
    private float m_fPagNumInterval = 30;
    /// <summary>
    /// Dots are the children of PagNum, and each dot's first child is its highlight; this list and
    /// m_listTfPagNumChecks share indices.
    /// </summary>
    private List<RectTransform> m_listTfPagNums = new List<RectTransform>();
    private List<Transform> m_listTfPagNumChecks = new List<Transform>();

    public static VestmentShowPanel Instance()
    {
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        {
            Transform display = transform.Find("ScrollCamera/Scroll");
            if (display != null)
            {
                m_horScroll = display.GetComponent<UIHorScroll>();
                m_tfContent = m_horScroll.m_rtfContent;

                // The begin event hides the name; the reset-end event shows the name and dot for
                // the page it reports.
                m_horScroll.m_eventMoveBegin += ScrollMoveBegin;
                m_horScroll.m_eventResetEnd += ScrollMoveEnd;
            }
        }
       
        {
            // Template loaded once; each slot is an instance of it.
            m_objVestmentItem = Resources.Load("UI/VestmentItemContainer");
        }

        {
            Transform tfName = transform.Find("Name");
            m_textName = tfName.GetComponent<Text>();
        }

        {
            Transform tf = transform.Find("ButtonClose");
            Button btn = tf.GetComponent<Button>();
            btn.onClick.AddListener(()=>{
                SetEnable(false);
            });
        }

        {
            Transform root = transform.Find("PagNum");

            for (int i = 0; i < root.childCount; ++i )
            {
                m_listTfPagNums.Add(root.GetChild(i).GetComponent<RectTransform>());
                // Each dot needs at least one child, since its first child is taken as the
                // highlight.
                m_listTfPagNumChecks.Add(m_listTfPagNums[i].GetChild(0));
            }
            
        }
    }

    private void ScrollMoveBegin()
    {
        m_textName.gameObject.SetActive(false);
    }

    /// <summary>
    /// An index past the shown ids leaves the name hidden by ScrollMoveBegin. A failed table lookup
    /// leaves the name showing its previous text and the dots unchanged.
    /// </summary>
    private void ScrollMoveEnd(int nCurrent)
    {
        if (nCurrent >= m_listAllInfos.Count)
            return;
        m_textName.gameObject.SetActive(true);
        Protoclothes vestment = Singleton<ProtoManager>.instance.ProtoClothesMgrTable.get((short)m_listAllInfos[nCurrent]);
        if (vestment == null)
            return;

        m_textName.text = vestment.name;

        for (int i = 0; i < m_listTfPagNumChecks.Count; ++i )
        {
            // Lights exactly the dot at nCurrent; a page beyond the dot count lights none.
            m_listTfPagNumChecks[i].gameObject.SetActive(nCurrent == i);
        }
    }

    void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void SetVestmentShow(List<int> vestments)
    {
        // Clearing first empties m_listAllInfos, so the new ids are not appended to the previous
        // set.
        ClearItems();

        for (int i = 0; i < vestments.Count; ++i )
        {
            m_listAllInfos.Add(vestments[i]);
        }

        // Only logged; with more items than dots the pages past the last dot get none.
        if (m_listAllInfos.Count > m_listTfPagNums.Count)
        {
            Debug.LogError("ShowNum Out Of PagNums Range");
        }
        int nDots = Mathf.Min(m_listAllInfos.Count, m_listTfPagNums.Count);

        // Centring example: 4 dots at interval 30 give an offset of -60 and centres at -45, -15,
        // 15 and 45, symmetric around zero.
        float fOffset = nDots * m_fPagNumInterval * -0.5f;
        for (int i = 0; i < nDots; ++i )
        {
            m_listTfPagNums[i].anchoredPosition = new Vector2(fOffset + m_fPagNumInterval * i + m_fPagNumInterval * 0.5f,0);
            m_listTfPagNums[i].gameObject.SetActive(true);
            m_listTfPagNumChecks[i].gameObject.SetActive(false);
        }

        // Hides dots past the item count; with more items than dots the loop does not run.
        for (int i = m_listAllInfos.Count; i < m_listTfPagNums.Count; ++i )
        {
            m_listTfPagNums[i].gameObject.SetActive(false);
        }

        // Tells the scroll how many pages it steps through.
        m_horScroll.ContentChildSizeX = vestments.Count;
        m_tfContent.sizeDelta = new Vector2(vestments.Count * m_fVestmentItemSize, m_tfContent.sizeDelta.y);
        for (int i = 0; i < vestments.Count; i++)
        {
            GameObject oneView = Instantiate(m_objVestmentItem) as GameObject;
            oneView.transform.SetParent(m_tfContent);
            oneView.transform.localScale = Vector3.one;
            RectTransform rtf = oneView.GetComponent<RectTransform>();
            // Slot example: 3 items of width 3000 make the content 9000 wide. The positions 3000·i
            // - 4500 + 1500 give -3000, 0 and 3000, centred on the content.
            rtf.anchoredPosition = new Vector2(m_fVestmentItemSize * i - m_tfContent.sizeDelta.x * 0.5f + m_fVestmentItemSize * 0.5f, 0);
            Protoclothes vestment = Singleton<ProtoManager>.instance.ProtoClothesMgrTable.get((short)vestments[i]);
            // A missing table row leaves an empty slot, which still counts as a page.
            if (vestment == null)
                continue;
            // The model loads asynchronously and is attached to its slot whenever it arrives, if a
            // later SetVestmentShow has not destroyed the slot.
            ResLoadMgr.Instance().LoadRes(vestment.prefab, BundleResType.BundleResType_Prefab, (BundleRes br) =>
            {
                // Unity's == null is also true for a destroyed RectTransform, which is how slots
                // removed by ClearItems are caught.
                if (rtf == null)
                    return;
                GameObject goModel = Instantiate(br.m_resObj) as GameObject;
                goModel.transform.SetParent(rtf);
                GameDefine.SetObjsLayer(goModel, "VestmentShow");
                goModel.transform.localScale = Vector3.one * (m_fModelScale);
                // The model is turned half a turn about Y and raised 100 units inside its slot.
                goModel.transform.localRotation = Quaternion.Euler(0, 180, 0);
                goModel.transform.localPosition = new Vector3(0, 100.0f, 0);

            });
        }
        // Returns to the first page. ScrollMoveEnd(0) is called directly, so the first name and
        // dot are set here; index 0 needs at least one dot under PagNum.
        m_horScroll.ResetStep(0);
        m_listTfPagNumChecks[0].gameObject.SetActive(true);
        ScrollMoveEnd(0);
    }

    public void SetEnable(bool bEnable)
    {
        this.gameObject.SetActive(bEnable);
    }

    /// <summary>
    /// Reports activeSelf only, so a panel under an inactive parent still reads as enabled.
    /// </summary>
    public bool IsEnable()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// Destroy defers removal to the end of the frame, so childCount holds steady during the loop
    /// and every child is visited.
    /// </summary>
    void ClearItems()
    {
        for(int i = 0 ; i < m_tfContent.childCount ; i++)
        {
            Destroy(m_tfContent.GetChild(i).gameObject);
        }
        m_listAllInfos.Clear();
    }
}
