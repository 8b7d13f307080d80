/*
 * Runs the game's own entry point as a user would, reading commands from Console.In and printing a
 * screen after each one. Each test swaps in its own console streams and a temp prefs file, and
 * Dispose puts back the original streams saved in the fields.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start itself: the Player's Main reads typed commands and prints a screen after each.
public class PlayerTests : IDisposable
{
    TextReader m_in = Console.In;
    TextWriter m_out = Console.Out;

    public PlayerTests()
    {
        Fresh.Start();
        StandIn.PrefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    }

    public void Dispose()
    {
        Console.SetIn(m_in);
        Console.SetOut(m_out);
        File.Delete(StandIn.PrefsPath);
        StandIn.Reset();
    }

    // The lines of each screen printed: the first at the start, then one a command.
    static string[][] Play(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Console.SetOut(output);
        // The arguments are null, which suits a Main that takes no parameters.
        typeof(Stage).Assembly.EntryPoint.Invoke(null, null);
        // Screens are split at each newline followed by the "> " prompt. Index 0 is the starting
        // screen and index k the screen after the k-th command.
        return Array.ConvertAll(output.ToString().Split("\n> "), screen => screen.Split('\n'));
    }

    [Fact]
    public void ATipGoesAfterItsSeconds()
    {
        // NOTICE_SHOW_TIME * 30 frames are taken here as the notice's showing time at 30 frames a
        // second.
        string[][] screens = Play("click LoginPanel/ButtonGuest", "click GuidePanel/ButtonClose", "type MainPanel/one/InputField 管理员",
            "frames " + (int)(NoticeMgr.NOTICE_SHOW_TIME * 30));
        // Screen 3 follows the typed masked word, so its first line is the notice in parentheses.
        // By screen 4 the notice has gone and the panel header comes first.
        Assert.Equal("(" + NoticeMgr.Instance().GetNoticeString(6017) + ")", screens[3][0]);
        Assert.StartsWith("[MainPanel]", screens[4][0]);
    }

    [Fact]
    public void TheMysteryStoresBadgeShowsAtLoginUntilTheStoreIsOpened()
    {
        string[][] screens = Play("click LoginPanel/ButtonGuest", "click GuidePanel/ButtonClose", "click MainPanel/ButtonMysteryStore",
            "click MysteryStorePanel/BackGround/ButtonClose");
        Assert.Contains("  ButtonMysteryStore <button> (FocusTag)", screens[2]);
        Assert.Contains("  ButtonMysteryStore <button>", screens[4]);
    }

    [Fact]
    public void TheSeasonResultStaysThroughAMatchUntilClosed()
    {
        string[][] screens = Play("click LoginPanel/ButtonGuest", "click GuidePanel/ButtonClose", "click MainPanel/one/JoinRoom",
            "click SeasonSettlementPanel/ButtonClose", "click GamePanel/ButtonQuit", "click QuitPanel/ButtonOK");
        Assert.Contains("[SeasonSettlementPanel]", screens[2]);
        // Lines starting with "[" are panel headers. The settlement panel, already open in the
        // hall, stays open over the match until its close button is clicked.
        Assert.Equal(new[] { "[SeasonSettlementPanel]", "[GamePanel]" }, Array.FindAll(screens[3], line => line.StartsWith("[")));
        Assert.Equal(new[] { "[GamePanel]" }, Array.FindAll(screens[4], line => line.StartsWith("[")));
    }
}
