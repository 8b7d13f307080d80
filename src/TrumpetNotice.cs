/*
 * Shows one broadcast chat notice in either the in-game or the hall layout and destroys itself
 * when its time is up. Awake caches the widgets of both layouts by path, including five grade
 * stars for each, and creates the hall head icon. SetData stores the role ID and game state, picks
 * the layout, and fills in grade, name, message and icon. In the game state the notice slides left
 * by tween and deletes itself when the slide ends. Update destroys the notice as soon as the
 * current game state differs from the one passed to SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TrumpetNotice : MonoBehaviour
{

    private eGameState m_gameState;
    private Transform m_tfGamePanel;

    private Button m_btnGameHeadIcon;   // 聊天喇叭图标
    private Image m_imgGamePanelIcon;
    private Image m_imgGamePanelGradeIcon;  // 徽章
    private Text m_textGamePanelName;   // 聊天名字
    private Text m_textGamePanelMessage;    // 聊天内容
    private Transform m_tfGamePanelGradeMax;    // 最高级
    private Transform m_tfGamePanelGradeNormal; // 可升级
    private List<Transform> m_listGamePanelGradeStar = new List<Transform>();
    private Text m_textGamePanelMaxNo;  // 最高等级存储星星个数

    private Transform m_tfHallPanel;
    private Button m_btnHallPanelHeadIcon;  // 聊天个人头像
    private Image m_imgHallPanelGradeIcon;  // 徽章
    private Text m_textHallPanelName;   // 聊天名字
    private Text m_textHallPanelMessage;    // 聊天内容
    private Button m_btnTrumpet;
    private Transform m_tfHallPanelGradeMax;    // 最高级
    private Transform m_tfHallPanelGradeNormal; // 可升级
    private List<Transform> m_listHallPanelGradeStar = new List<Transform>();
    private Text m_textHallPanelMaxNo;  // 最高等级存储星星个数

    private HeadIconItem m_hallHItem = null;
    private HeadIconItem m_gameHItem = null;

    private long m_roleId = 0;

    void Awake()
    {
        m_tfGamePanel = transform.Find("GamePanel");
        m_imgGamePanelGradeIcon = transform.Find("GamePanel/GradeIcon/Icon").GetComponent<Image>();
        m_textGamePanelName = transform.Find("GamePanel/PlayerName").GetComponent<Text>();
        m_textGamePanelMessage = transform.Find("GamePanel/TrumpetText").GetComponent<Text>();
        m_tfGamePanelGradeMax = transform.Find("GamePanel/GradeIcon/Max");
        m_tfGamePanelGradeNormal = transform.Find("GamePanel/GradeIcon/Normal");
        m_textGamePanelMaxNo = transform.Find("GamePanel/GradeIcon/Max/No").GetComponent<Text>();
        // Each grade node needs children named Star0 to Star4, because SetGrade indexes all five.
        for (int i = 0; i < 5; ++i)
        {
            Transform star = m_tfGamePanelGradeNormal.Find("Star" + i);
            m_listGamePanelGradeStar.Add(star);
        }
        
        m_tfHallPanel = transform.Find("HallPanel");

        m_btnHallPanelHeadIcon = transform.Find("HallPanel/BtnHeadIcon").GetComponent<Button>();
        m_btnHallPanelHeadIcon.onClick.AddListener(OnItemClick);

        m_btnTrumpet = transform.Find("HallPanel/BG/BtnTrumpetIcon").GetComponent<Button>();
        m_btnTrumpet.onClick.AddListener(OpenTrumpetChat);
        m_imgHallPanelGradeIcon = transform.Find("HallPanel/BG/GradeIcon/Icon").GetComponent<Image>();
        m_textHallPanelName = transform.Find("HallPanel/BG/Name").GetComponent<Text>();
        m_textHallPanelMessage = transform.Find("HallPanel/Text").GetComponent<Text>();
        m_tfHallPanelGradeMax = transform.Find("HallPanel/BG/GradeIcon/Max");
        m_tfHallPanelGradeNormal = transform.Find("HallPanel/BG/GradeIcon/Normal");
        m_textHallPanelMaxNo = transform.Find("HallPanel/BG/GradeIcon/Max/No").GetComponent<Text>();
        for (int i = 0; i < 5; ++i)
        {
            Transform star = m_tfHallPanelGradeNormal.Find("Star" + i);
            m_listHallPanelGradeStar.Add(star);
        }
        // 默认头像
        if (m_hallHItem == null)
        {
            // Only the hall layout gets a head icon item, and SetIcon writes only to it.
            m_hallHItem = HeadIconMgr.Instance.NewHeadIconItem(m_btnHallPanelHeadIcon.transform);
        }
    }

    void Start()
    {

    }

    void Update()
    {
        // This check runs every frame, so a state change removes the notice at once.
        if (GameStateMgr.Instance().CurrentGameState != m_gameState)
        {    // 状态机发生切换时进行跳转播放
            DelSelf();
        }
    }

    public void SetData(string playerName, string message, ushort iconId, long roleId, eGameState state)
    {
        m_roleId = roleId;
        m_gameState = state;
        if (state == eGameState.eGameState_Game)
        {   // 游戏内喇叭显示
            SetGrade(m_imgGamePanelGradeIcon, m_tfGamePanelGradeMax, m_tfGamePanelGradeNormal, m_textGamePanelMaxNo, m_listGamePanelGradeStar, 1, 1);
            m_tfHallPanel.gameObject.SetActive(false);
            m_tfGamePanel.gameObject.SetActive(true);

            // The notice moves in local space to x -3300 at constant speed over 20 seconds, and
            // iTween then calls DelSelf by name on this object.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-3300, 0, 0),
                "islocal", true, "time", 20f, "oncomplete", "DelSelf",
                "EaseType", "linear", "oncompletetarget", this.gameObject));
        }
        else if (state == eGameState.eGameState_Hall)
        {   // 大厅喇叭显示
            SetGrade(m_imgHallPanelGradeIcon, m_tfHallPanelGradeMax, m_tfHallPanelGradeNormal, m_textHallPanelMaxNo, m_listHallPanelGradeStar, 2, 3);
            m_tfHallPanel.gameObject.SetActive(true);
            m_tfGamePanel.gameObject.SetActive(false);
        }
        else
        {
            // Other states hide both layouts, but the name, message and icon are still filled in
            // below.
            m_tfHallPanel.gameObject.SetActive(false);
            m_tfGamePanel.gameObject.SetActive(false);
        }

        SetName(playerName);
        SetMessage(message);
        SetIcon(roleId, iconId);
    }

    //显示聊天消息昵称
    private void SetName(string nickName)
    {
        // Both layouts get the text, so whichever one is active shows it.
        m_textGamePanelName.text = nickName;
        m_textHallPanelName.text = nickName;
    }

    //显示聊天内容
    private void SetMessage(string message)
    {
        m_textGamePanelMessage.text = message;
        m_textHallPanelMessage.text = message;
    }

    // 设置聊天头像
    private void SetIcon(long playerId, ushort iconId)
    {
        m_hallHItem.SetData((ulong)playerId, (short)iconId);
    }

    // 设置段位
    private void SetGrade(Image imgGrade, Transform gradeMax, Transform gradeNormal, Text maxNum, List<Transform> listGradeStar, short grade, int star)
    {
        // The grade must exist in the table; a missing row makes protograde null and the icon path
        // lookup throws.
        Protograde protograde = Singleton<ProtoManager>.instance.ProtoGradeTable.get(grade);
        // The icon loads asynchronously, so the sprite may change after SetGrade returns; a result
        // that is not a Texture2D leaves the old sprite in place.
        ResLoadMgr.Instance().LoadRes(protograde.icon, BundleResType.BundleResType_Icon, delegate (BundleRes br) {
            if (null == (br.m_resObj as Texture2D))
            {   // 资源不存在则停止该方法
                return;
            }
            Texture2D tex = br.m_resObj as Texture2D;
            imgGrade.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        });

        // At or above the table's highest grade, the star row is swapped for a single text showing
        // the star count.
        if (grade >= Singleton<ProtoManager>.instance.GetMaxGrade())
        {
            gradeMax.gameObject.SetActive(true);
            gradeNormal.gameObject.SetActive(false);
            maxNum.text = star.ToString();
        }
        else
        {
            gradeMax.gameObject.SetActive(false);
            gradeNormal.gameObject.SetActive(true);
            // With star 3, Star0 to Star2 show and Star3 and Star4 hide; a star count above 5
            // shows all five.
            for (int i = 0; i < 5; ++i)
            {
                listGradeStar[i].gameObject.SetActive((i < star) ? true : false);   // 显示下标小于star的星星图片
            }
        }
    }

    // 点击跳转到聊天界面
    private void OpenTrumpetChat()
    {
        ChatPanel.Instance().SetEnable(true);
        ChatPanel.Instance().OnBtnConvTrumpet();
    }

    // 删除物体
    private void DelSelf()
    {
        Destroy(this.gameObject);
    }

    private void OnItemClick()
    {
        // A zero role ID makes the click do nothing. The local player's own ID opens the personal
        // page, and any other ID asks the server for that role.
        if (m_roleId != 0)
        {   // 查看用户信息
            if (m_roleId == (long)AccountInfoMgr.Instance().PlayerID)
            {
                AccountInfoPanel.Instance().SetEnable(true, PageTab.PageTab_Person);
            }
            else
            {
                ServerMsgMgr.Instance().RequestViewRole((ulong)m_roleId);
            }
        }
    }
}
