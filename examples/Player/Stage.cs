// The scene of the game, as the Unity player loads it: one object per scene component and one per
// panel from its view (src/Views/<Class>.txt, or a bare object carrying the panel). Every object
// wakes, so each X.Instance() that the code expects from the scene is set; then the panels are
// hidden but the loading screen, as the game starts in its Load state.
using System.Collections.Generic;
using UnityEngine;

public static class Stage
{
    // GameStateMgr first: its Awake adds ProtoManager, whose tables the others read.
    static readonly string[] SceneComponents =
    {
        "GameStateMgr", "NetworkManager", "Timer", "FocusMgr", "ResLoadMgr", "AudioMgr", "CameraMgr",
        "FireHallMgr", "SeasonMatchMgr", "TestDelayMgr", "AndroidInterface", "RoomPlayerMgr", "RoomBallMgr",
        "SporeMgr", "SkinNeedlingMgr", "SurpriseMgr", "SkinPoolMgr", "SceneMgr",
    };

    static readonly string[] Panels =
    {
        "LoadingPanel", "LoginPanel", "QueuePanel", "GuidePanel", "MainPanel", "WaitPanel",
        "QueryWaitPanel", "DiscontinuedPanel", "NoticePanel", "TipPanel", "SurePanel", "QuitPanel",
        "AccountInfoPanel", "RankInfoPanel", "MessageReplyPanel", "MoneyInfoPanel", "RelationPanel", "ChatPanel",
        "GiveGiftPanel", "ZDYulanPanel", "ZDViewRecuitInfoPanel", "ZDMemberOperPanel", "ZDMemRecruitPanel",
        "MysteryStorePanel", "MyHongBaoPanel", "TTGoodGiftPanel", "ActiveRewardPanel", "DalyActivityPanel",
        "BuyGoldPanel", "FireHallPanel", "FireChangeRecordPanel", "SeasonSettlementPanel", "VestmentShowPanel",
        "SevenLandPanel", "FeastActivityPanel", "ChestPanel", "SharePanel", "SetUpPanel", "BagPanel",
        "AllLogResultPanel", "BoxConfirmPanel", "BoxNoticePanel", "BulletinPanel", "ChargeSelectPanel",
        "ChildPifuPanel", "ChildShengYiPanel", "EndPanel", "ExchangeCodePanel", "ExchangePanel", "ExtendPanel",
        "FacescorePanel", "FireEndPanel", "FirstChargePanel", "GameLoadingPanel", "GamePanel", "ObserverPanel",
        "GiftActivityPanel", "GiftRankingPanel", "GiftRecordPanel", "GradeChangePanel", "GuestNoticePanel",
        "ImageShowPanel", "InnerSetPanel", "InviteNotice", "MailItemPanel", "MailPanel", "ModifyPanel",
        "MonthCardPanel", "OrganizePanel", "PersonChildInfoPanel", "RankPanel", "ReLinkPanel", "ReconnectPanel",
        "RegisterPanel", "RegisterPasswordPanel", "RegisterPhonePanel", "RelivePanel", "SelectHeadIconPanel",
        "SetPersonInfoPanel", "ShengYiPanel", "ShowGetitemPanel", "ShowRecordPanel",
    };

    /// <summary>
    /// Builds the scene and returns its panels, in order.
    /// </summary>
    public static List<GameObject> Build()
    {
        var panels = new List<GameObject>();
        foreach (string name in SceneComponents)
        {
            StandIn.AddToScene(StandIn.BuildPanel(name));
        }
        foreach (string name in Panels)
        {
            GameObject panel = StandIn.BuildPanel(name);
            panel.SetActive(true);
            StandIn.AddToScene(panel);
            panels.Add(panel);
        }
        foreach (GameObject panel in panels)
        {
            panel.SetActive(panel.name == "LoadingPanel");
        }
        return panels;
    }
}
