using System;
using System.Linq;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TeamTests : IDisposable
{
    HallServer m_server = new HallServer();
    /// <summary>
    /// Holds the last panel Start builds, ZDYulanPanel. Open also uses null here to tell that Start
    /// has not run yet.
    /// </summary>
    GameObject m_yulan;

    public TeamTests()
    {
        Fresh.Start();
        m_server.Start();
        AppConst.HttpUrl = m_server.Url;
        TimeSynchronization.ServerTimestamp = 1000000;
    }

    // The hall after login as the account, which has no team.
    void Start()
    {
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<ProtoManager>();
        scene.AddComponent<ResLoadMgr>();
        scene.AddComponent<FocusMgr>();
        scene.AddComponent<NetworkManager>();
        // Both ids are set, so the account's requests and its own row agree: it joins as 游客10001.
        AccountInfoMgr.Instance().PlayerID = 10001;
        NetworkManager.Instance().m_uAuthRoleID = 10001;
        // ZDYulanPanel comes last, so m_yulan ends on it. Each panel is added to the scene and
        // hidden until something opens it.
        foreach (string panel in new[] { "ZDViewRecuitInfoPanel", "SurePanel", "NoticePanel", "ZDMemberOperPanel", "ZDMemRecruitPanel", "ZDYulanPanel" })
        {
            m_yulan = StandIn.BuildPanel(panel);
            StandIn.AddToScene(m_yulan);
            m_yulan.SetActive(false);
        }
    }

    public void Dispose()
    {
        m_server.Stop();
        StandIn.Reset();
    }

    void Open()
    {
        // Start runs once per test. Later calls only reopen the team panel.
        if (m_yulan == null)
            Start();
        ZDYulanPanel.Instance().SetEnable(true);
        StandIn.RunFrames(3);
    }

    bool Shown(string path)
    {
        // activeInHierarchy is false when any parent is hidden, so a toggle in a hidden group does
        // not count as shown.
        return m_yulan.transform.Find(path).gameObject.activeInHierarchy;
    }

    static Transform Profile(string path)
    {
        return ZDViewRecuitInfoPanel.Instance().transform.Find(path);
    }

    static string ProfileText(string path)
    {
        return Profile(path).GetComponent<Text>().text;
    }

    static void ViewTeam(ulong id)
    {
        RecruitItem row = ZDRecruitPanel.Instance().GetComponentsInChildren<RecruitItem>()
            .First(r => r.transform.Find("ID").GetComponent<Text>().text == id.ToString());
        StandIn.Click(row);
        StandIn.RunFrames(3);
    }

    [Fact]
    public void RecruitListShowsTheServersTeamsAndOpeningOneShowsItsProfile()
    {
        Open();
        string[] names = ZDRecruitPanel.Instance().GetComponentsInChildren<RecruitItem>()
            .Select(r => r.transform.Find("Name").GetComponent<Text>().text).ToArray();
        // The four teams in the order the server sends them.
        Assert.Equal(new[] { "星辰战队", "疾风", "大胃王", "新手营" }, names);

        ViewTeam(1001);

        Assert.True(ZDViewRecuitInfoPanel.Instance().gameObject.activeSelf);
        Assert.Equal("星辰战队", ProfileText("bg/Info/ZDName"));
        // Team 1001 has three members out of thirty places and two honours, and the account can
        // apply.
        Assert.Equal("3/30", ProfileText("bg/Info/MemberNum"));
        Assert.Equal("12", ProfileText("bg/Info/Fans"));
        Assert.Equal(2, Profile("bg/Honor").GetComponentsInChildren<ZDHonorContainer>().Length);
        Assert.True(Profile("bg/ButtonApply").gameObject.activeSelf);

        ViewTeam(1002);
        // Team 1002 has no rank and no honours.
        Assert.Equal("未上榜", ProfileText("bg/Info/Rank"));
        Assert.Empty(Profile("bg/Honor").GetComponentsInChildren<ZDHonorContainer>());
    }

    [Fact]
    public void FollowingAndUnfollowingMoveTheFansCountAndSwapTheButtons()
    {
        Open();
        ViewTeam(1001);
        Assert.True(Profile("bg/ButtonCare").gameObject.activeSelf);
        Assert.False(Profile("bg/ButtonCancel").gameObject.activeSelf);

        StandIn.Click(Profile("bg/ButtonCare").gameObject);
        StandIn.RunFrames(3);
        // Following raises the fans from 12 to 13 and swaps Care for Cancel. Unfollowing below
        // restores both.
        Assert.Equal("13", ProfileText("bg/Info/Fans"));
        Assert.False(Profile("bg/ButtonCare").gameObject.activeSelf);
        Assert.True(Profile("bg/ButtonCancel").gameObject.activeSelf);

        StandIn.Click(Profile("bg/ButtonCancel").gameObject);
        StandIn.RunFrames(3);
        Assert.Equal("12", ProfileText("bg/Info/Fans"));
        Assert.True(Profile("bg/ButtonCare").gameObject.activeSelf);
        Assert.False(Profile("bg/ButtonCancel").gameObject.activeSelf);
    }

    [Fact]
    public void FollowTabListsTheFollowedTeamsAndTheProfileRemovesAndAddsThem()
    {
        Open();
        StandIn.Click(m_yulan.transform.Find("bg/Group/TgCare").gameObject);
        StandIn.RunFrames(3);
        // Single fails unless exactly one team is followed at the start, 疾风.
        ZDCareItem row = ZDCarePanel.Instance().GetComponentsInChildren<ZDCareItem>().Single();
        Assert.Equal("疾风", row.transform.Find("Name").GetComponent<Text>().text);

        StandIn.Click(row);
        StandIn.RunFrames(3);
        StandIn.Click(Profile("bg/ButtonCancel").gameObject);
        StandIn.RunFrames(3);
        // Unfollowing from the profile also removes the row from the follow tab. Following again
        // brings it back with 3 fans.
        Assert.Empty(ZDCarePanel.Instance().GetComponentsInChildren<ZDCareItem>());

        StandIn.Click(Profile("bg/ButtonCare").gameObject);
        StandIn.RunFrames(3);
        Assert.Equal("3", ZDCarePanel.Instance().GetComponentsInChildren<ZDCareItem>().Single().transform.Find("Fans").GetComponent<Text>().text);
    }

    [Fact]
    public void ALevelNotMetIsRefusedAndAnApprovalWaitsWithACoolDownThatGivesNotice13018()
    {
        Open();
        ViewTeam(1003);
        StandIn.Click(Profile("bg/ButtonApply").gameObject);
        StandIn.RunFrames(3);
        // Team 1003 asks for a level the account lacks, so the application is refused without
        // joining or starting a cool-down.
        Assert.Equal(0ul, ZDMgr.Instance().GetMyID());
        Assert.Equal(0ul, ZDMgr.Instance().GetLeftCoolTime());

        ViewTeam(1002);
        GameObject apply = Profile("bg/ButtonApply").gameObject;
        StandIn.Click(apply);
        StandIn.RunFrames(3);
        // Team 1002 needs approval: the application starts a cool-down while the account stays
        // teamless.
        Assert.True(ZDMgr.Instance().GetLeftCoolTime() > 0);
        Assert.Equal(0ul, ZDMgr.Instance().GetMyID());

        StandIn.Click(apply);
        // A second click within the cool-down shows notice 13018 at once, before any frame runs.
        Assert.Equal(NoticeMgr.Instance().GetNoticeString(13018), GameObject.Find("NoticeTip").GetComponent<Text>().text);
        StandIn.RunFrames(35);
        Assert.True(ZDRecruitPanel.Instance().transform.Find("CoolTime").gameObject.activeSelf);

        // Raising the server time by the remaining cool-down brings it to zero with no frames run,
        // and the next application starts a new one.
        TimeSynchronization.ServerTimestamp += ZDMgr.Instance().GetLeftCoolTime();
        Assert.Equal(0ul, ZDMgr.Instance().GetLeftCoolTime());
        StandIn.Click(apply);
        StandIn.RunFrames(3);
        Assert.True(ZDMgr.Instance().GetLeftCoolTime() > 0);
    }

    [Fact]
    public void ApplyingToAnOpenTeamJoinsItAndLeavingAsAMemberBringsBackTheRecruitList()
    {
        Open();
        // Without a team only the join, create and follow tabs show. After joining the team tabs
        // replace the first two.
        Assert.True(Shown("bg/Group/TgJoin") && Shown("bg/Group/TgCreate") && Shown("bg/Group/TgCare"));
        Assert.False(Shown("bg/Group/TgInfo") || Shown("bg/Group/TgMember") || Shown("bg/Group/TgHonor"));
        ViewTeam(1001);
        StandIn.Click(Profile("bg/ButtonApply").gameObject);
        StandIn.RunFrames(3);

        Assert.Equal(1001ul, ZDMgr.Instance().GetMyID());
        Assert.False(Shown("bg/Group/TgJoin") || Shown("bg/Group/TgCreate"));
        Assert.True(Shown("bg/Group/TgInfo") && Shown("bg/Group/TgMember") && Shown("bg/Group/TgHonor"));
        StandIn.Click(m_yulan.transform.Find("bg/Group/TgMember").gameObject);
        StandIn.RunFrames(3);
        ZDMemberPanel members = ZDMemberPanel.Instance();
        string[] rows = members.GetComponentsInChildren<ZDMemberContainer>()
            .Select(c => c.transform.Find("Name").GetComponent<Text>().text + " " + c.transform.Find("Post").GetComponent<Text>().text).ToArray();
        Assert.Equal(new[] { "小球王 队长", "圆滚滚 队员", "吃货 队员", "游客10001 队员" }, rows);
        // As an ordinary member, manage and broadcast-recruit stay disabled.
        Assert.False(members.transform.Find("ButtonManage").GetComponent<Button>().interactable);
        Assert.False(members.transform.Find("ButtonBroadRecruit").GetComponent<Button>().interactable);

        StandIn.Click(members.transform.Find("ButtonExit").gameObject);
        // Leaving asks first, with notice 13019. Confirming closes the team panel at once, and the
        // team id reads 0 after the reply.
        Assert.Equal(NoticeMgr.Instance().GetNoticeString(13019), SurePanel.Instance().transform.Find("Info").GetComponent<Text>().text);
        StandIn.Click(SurePanel.Instance().transform.Find("ButtonSure").gameObject);
        Assert.False(ZDYulanPanel.Instance().gameObject.activeSelf);
        StandIn.RunFrames(3);
        Assert.Equal(0ul, ZDMgr.Instance().GetMyID());
        Open();
        Assert.True(ZDRecruitPanel.Instance().gameObject.activeInHierarchy);
        // Opening again shows the recruit list, with team 1001 back to three members.
        Assert.Equal("3/30", ZDRecruitPanel.Instance().GetComponentsInChildren<RecruitItem>()[0].transform.Find("Members").GetComponent<Text>().text);
    }
}
