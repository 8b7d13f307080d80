/*
 * Shows a tabbed grid of skins. Each of the five tab toggles sets m_eShowType and calls
 * RefreshPanel. RefreshPanel rebuilds the grid through InitData when the type differs from
 * m_eLastShowType, and otherwise only re-binds the existing containers through UpdateData.
 * InitData filters the type's skin prototypes through IsNeedShow, sorts them by sortid, and fills
 * a pool of PiFuContainer objects that grows from the prefab loaded in Awake but never shrinks.
 * SetEnable clears m_eLastShowType so every call rebuilds the grid. On enabling it also registers
 * a red-dot notice on the fourth tab. OnEnable and OnDisable subscribe to the account's
 * skin-deletion event and unsubscribe from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>  
/// 名字：皮肤界面
/// 描述：主城界面右键点击庇护所，未装备皮肤面板显示 皮肤状态改变时设置的内容
/// 创建时间：2016年02月15日  
/// </summary>

public class PiFuPanel : SubPanel
{
    //////////////////////////////////////////////////////////////////////////
    // 实例
    //////////////////////////////////////////////////////////////////////////
    static PiFuPanel m_instance;

    //////////////////////////////////////////////////////////////////////////
    // 皮肤类型选择
    //////////////////////////////////////////////////////////////////////////
    ePiFuType m_eShowType = ePiFuType.ePiFuType_None;
    /// <summary>
    /// Type the containers were last built for. RefreshPanel compares it with m_eShowType, and
    /// SetEnable resets it so the next refresh rebuilds.
    /// </summary>
    ePiFuType m_eLastShowType = ePiFuType.ePiFuType_None;
    Transform m_tfContainerParent;
    Transform m_tfNormalView;
    /// <summary>
    /// Container prefab, loaded once in Awake and cloned by NewContainer.
    /// </summary>
    UnityEngine.Object m_objPifu;

    // 注册给关注管理器的ID
    uint m_uPifuID;

    /// <summary>
    /// Pool of containers, indexed by position in the sorted list. InitData disables and reuses
    /// them in order and only appends new ones, so the pool never shrinks.
    /// </summary>
    List<PiFuContainer> m_listItem = new List<PiFuContainer>();
    /// <summary>
    /// Tab toggles in tab order. Index 0 is the default tab, and index 3 carries the FocusTag red
    /// dot.
    /// </summary>
    List<Toggle> m_listTog = new List<Toggle>();

    //////////////////////////////////////////////////////////////////////////
    // 实例化
    //////////////////////////////////////////////////////////////////////////


    public static PiFuPanel Instance()
    {
        return m_instance;
    }

    //////////////////////////////////////////////////////////////////////////
    // 初始化
    //////////////////////////////////////////////////////////////////////////
    void Awake()
    {
        // The static instance is whichever panel woke last.
        m_instance = this;
        m_tfNormalView = transform.FindChild("Scroll View");
        m_tfContainerParent = transform.FindChild("Scroll View/Viewport/Content");
        // Tabs are found at "title/tg0" to "title/tg4".
        for(int i=0;i<5;i++)
        {
           var tog = transform.Find("title/tg"+i).GetComponent<Toggle>();
           // Copied into a local because C# for-loops share one variable across iterations.
           // Without the copy, every lambda would read the final i. Tab 0 selects type 1 and tab 4
           // selects type 5.
           int nType = i + 1;
            tog.onValueChanged.AddListener((bool bSelect)=>
                {
                    if(bSelect)
                    {
                        m_eShowType = (ePiFuType)nType;
                    }
                   
                    // Refreshes even when a toggle turns off, but since m_eShowType is unchanged
                    // by the deselect, RefreshPanel takes the UpdateData path.
                    RefreshPanel();
                 
                });
            m_listTog.Add(tog);
        }

        // The loaded object is cast to GameObject in NewContainer before it is instantiated.
        m_objPifu = Resources.Load("UI/PiFuContainer");
       
    }
    void OnDelSkin(ushort uID)
    {
        // Refreshes only the first container whose data ID or time-limit ID matches the deleted
        // skin, then stops.
        List<PiFuContainer>.Enumerator it = m_listItem.GetEnumerator();
        while(it.MoveNext())
        {
            if(it.Current.GetDataID()==uID || it.Current.GetTimerLimitID()==uID)
            {
                it.Current.RefreshFlag();
                break;
            }
        }
    }
    public override void SetEnable(bool bEnable)
    {
        if (bEnable)
        {
            // Removes the previous registration so that enabling twice does not leave two red-dot
            // notices.
            if (m_uPifuID != 0)
            {
                FocusMgr.Instance().RemoveFocusNotice(m_uPifuID);
            }

           // The red dot on the fourth tab's FocusTag is driven by CheckExtendNotice.
           m_uPifuID = FocusMgr.Instance().RegisterFocusNotice(m_listTog[3].transform.Find("FocusTag"), new FunctionCheck(CheckExtendNotice), FocusType.eFocusType_RedDot);
        }

        // With the last type cleared, the coming RefreshPanel always takes the InitData path.
        m_eLastShowType = ePiFuType.ePiFuType_None;
        // On first opening, turning on tab 0 fires its listener, which sets type 1 and refreshes.
        // Later openings refresh the remembered type directly.
        if(m_eShowType == ePiFuType.ePiFuType_None)
        {
            //默认显示坦克
            m_listTog[0].isOn = true;
        }
        else
        {
        RefreshPanel();
        }
       
        base.SetEnable(bEnable);
    }
    /// <summary>
    /// Returns true when at least one item can be synthesised or evolved.
    /// </summary>
    bool CheckExtendNotice()
    {
        List<int> listSynthesis = ItemsMgr.Instance().GetCanSynthesisWithType((int)ItemTypeMode.ItemTypeMode_Item);
        List<int> listEvolution = ItemsMgr.Instance().GetCanEvolutionWithType((int)ItemTypeMode.ItemTypeMode_Item);
        if (listSynthesis.Count != 0||listEvolution.Count!=0)
            return true;
        else
            return false;
    }
    void OnEnable()
    {
        AccountInfoMgr.Instance().m_eventDelSkin += OnDelSkin;
    }
    void OnDisable()
    {
        // Zeroing the ID stops SetEnable from removing the same notice a second time.
        FocusMgr.Instance().RemoveFocusNotice(m_uPifuID);
        m_uPifuID = 0;
        AccountInfoMgr.Instance().m_eventDelSkin -= OnDelSkin;
    }
   /// <summary>
   /// 创建Icon
   /// </summary>
   /// <returns></returns>
    PiFuContainer NewContainer()
    {
        GameObject newObj = GameObject.Instantiate(m_objPifu as GameObject);
        PiFuContainer newIcon = newObj.AddComponent<PiFuContainer>();
        // Parented under the scroll content so it lays out with the other entries. Scale is reset
        // to one after reparenting.
        newIcon.transform.SetParent(m_tfContainerParent);
        newIcon.transform.localScale = Vector3.one;
        return newIcon;
    }
    void RefreshPanel()
    {
        // RefreshPanel runs only after m_eShowType is set. InitData runs once per type change;
        // later refreshes of the same type only re-bind data.
        m_tfNormalView.gameObject.SetActive(true);

        if (m_eShowType != m_eLastShowType)
        {
            InitData();
        }
        else
        {
            UpdateData();
        }
    }
    //刷新是否装备
    public override void RefreshUsedFlag()
    {
        // Covers every pooled container, including the disabled ones beyond the current list.
        int nMax = m_listItem.Count;
        for (int i = 0; i < nMax;i++ )
        {
            m_listItem[i].RefreshFlag();
        }
    }
    /// <summary>
    /// The checks run in order. Time-limited skins are hidden, and owned skins are shown. An
    /// unowned skin sold in the mall is shown when its time-limited sale is valid, its discount is
    /// valid, or it is out of print; otherwise a nonzero limitsale hides it. After that, evolution
    /// targets are hidden, and evolution sources are shown only when OwnerUpSkin is false.
    /// </summary>
    bool IsNeedShow(int id)
    {
        Protoskin skin = Singleton<ProtoManager>.instance.ProtoskinMgrTable.get(id);
        if (skin != null)
        {
            // A skin with limit_time > 0 is rejected here, before ownership is checked.
            if (skin.limit_time > 0) //不显示时限皮肤
            {
                return false;
            }
        }
        if (AccountInfoMgr.Instance().IsHasSkin(id) == false)
        {
            //除了不需要显示到皮肤页签之外的皮肤。其余皮肤未取得则可显示，与现有规则区别
           if (MallMgr.Instance().IsHasSkin(id) == true)
            {
                // The mall checks below work on the mall entry ID, not on the skin ID.
                int mallid = MallMgr.Instance().GetMallIDWithItemID(id);
            if (MallMgr.Instance().IsTimeLimitAndValued(mallid))
            {
                return true;
            }
                if (MallMgr.Instance().IsDiscountValued(mallid))
                {
                    return true;
                }
                if (MallMgr.Instance().IsOutPrint(mallid))
                {
                    return true;
                }
                // Only reached when none of the three mall conditions held.
                if (skin.limitsale != 0)
                {
                    return false;
                }
            }
           else if (skin.limitsale != 0)
            {
                return false;
            }
            // A skin that other skins evolve into is left out while unowned.
            if (EvolutionMgr.Instance().IsEvolutionTarget(id))
            {
                return false;
            }

            if (EvolutionMgr.Instance().Has(id))
            {
                if (EvolutionMgr.Instance().OwnerUpSkin(id))
                    return false;
                else
                    return true;
            }
          
                return true;

        }
        // An owned skin is always shown, unless it was already rejected for having a time limit.
        return true; //已经拥有皮肤 需要显示
    }
    /// <summary>
    /// Orders by sortid ascending and puts nulls last. For example, sortids 3 and 7 give -1, so 3
    /// comes first.
    /// </summary>
    public static int CompareByID(Protoskin ps1, Protoskin ps2)
    {
        if (ps1 == null)
        {
            if (ps2 == null) return 0;
            else return 1;
        }
        if (ps2 == null) return -1;

        return ps1.sortid.CompareTo(ps2.sortid);
    }
    void InitData()
    {
        // Recorded before the null-data return, so a repeated refresh of the same type goes to
        // UpdateData even when the type had no data.
        m_eLastShowType = m_eShowType;

        //添加未拥有皮肤  所有皮肤原型
        Dictionary<int, Protoskin> data = Singleton<ProtoManager>.instance.GetTypedSkin((int)m_eShowType);

        int nNum = 0;
        int nMax = m_listItem.Count;
        // Every container is hidden first, and only as many as the new list needs are shown again.
        for (int i = 0; i < nMax;i++ )
        {
            m_listItem[i].SetEnable(false);
        }
        // With no data the grid stays empty, and the content height and scroll position are left
        // unchanged.
        if (data == null)
        {
            return;
        }

        //添加未拥有皮肤 
        List<Protoskin> listSkin = new List<Protoskin>();
        var it = data.GetEnumerator();

        while (it.MoveNext())
        {
            if (!IsNeedShow(it.Current.Value.id)) continue;
            
            listSkin.Add(it.Current.Value);
        }

        listSkin.Sort(new Comparison<Protoskin>(CompareByID));

        for (int i = 0; i < listSkin.Count;i++ )
        {
            // When the pool is exhausted a new container is appended. Only new containers get
            // SetIndexPos, because reused ones already sit at this index.
            if(nNum>=nMax)
            {

                PiFuContainer newItem = NewContainer();
                newItem.SetEnable(true);
                newItem.SetData(listSkin[i]);
                newItem.SetIndexPos(nNum);
                m_listItem.Add(newItem);
            }
            else
            {
                PiFuContainer oldItem = m_listItem[nNum];
                oldItem.SetEnable(true);
                oldItem.SetData(listSkin[i]);
            }

            nNum++;
        }
        //计算高度
        RectTransform rectTransform = m_tfContainerParent.transform.GetComponent<RectTransform>();
        Vector2 vecSize = rectTransform.sizeDelta;
        // Rows hold four entries and each row is 530 high, rounded up. For example, 9 entries give
        // 9/4 = 2 rows plus 1 for the remainder, so 3 × 530 = 1590. Zero entries give a height of
        // 0.
        vecSize.y = (nNum / 4 + (nNum%4==0?0:1)) * 530;
        rectTransform.sizeDelta = vecSize;
        // Scrolls the content back to the top after a rebuild.
        m_tfContainerParent.localPosition = Vector3.zero;

    }
    void UpdateData()
    {
        // The whole skin table keyed by ID, not only the current type's skins, because an upgrade
        // ID may be looked up.
        Dictionary<int, Protoskin> data = Singleton<ProtoManager>.instance.ProtoskinMgrTable.get();

        int nMax = m_listItem.Count;
       
        for (int i = 0; i < nMax; i++)
        {
	       // Containers whose data ID is 0 are skipped.
	       if(m_listItem[i].GetDataID()==0)
		  continue;
            int nID = m_listItem[i].GetDataID();
            // When the bound skin no longer qualifies, the container moves to its next evolution
            // level if one exists. Otherwise it re-binds the same skin so its state is refreshed.
            if (!IsNeedShow(nID))
            {
                int nNextID =  EvolutionMgr.Instance().GetSkinUpLevelID(nID);
                if(nNextID!=0)
                {

                m_listItem[i].SetData(data[nNextID]);
                }
                else
                {
                m_listItem[i].SetData(data[nID]);
                }
            }
            else
            {
                m_listItem[i].SetData(data[nID]);
            }
           

        }
    }
    
}
