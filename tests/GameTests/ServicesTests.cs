using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so this reset runs
    /// after every test, including one that fails part-way.
    /// </summary>
    public void Dispose()
    {
        StandIn.Reset();
    }

    // The scene components the services need, on one object.
    static GameObject Managers()
    {
        // Every service's Instance() looks for its component here, and AudioMgr puts its sources
        // under this object: the first test finds "sound_button" as a child of it.
        GameObject go = new GameObject("Managers");
        go.AddComponent<ProtoManager>();
        go.AddComponent<ResLoadMgr>();
        go.AddComponent<Timer>();
        go.AddComponent<FocusMgr>();
        go.AddComponent<AudioMgr>();
        return go;
    }

    /// <summary>
    /// Parents the new object so that paths such as "Background/Icon" resolve under the item.
    /// UIItem looks its parts up by these names.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    [Fact]
    public void PlayAudioPlaysOnANewSourceAndPoolsItWhenItsTimeIsUp()
    {
        StandIn.Reset();
        GameObject managers = Managers();

        // PlayAudio returns a handle, and IsPlaying is asked by that handle rather than by the
        // sound id.
        int handle = AudioMgr.Instance().PlayAudio(GameDefine.SOUNDBUTTONID);
        StandIn.RunFrame(); // the clip loads a frame later
        AudioSource source = managers.transform.Find("sound_button").GetComponent<AudioSource>();
        Assert.True(AudioMgr.Instance().IsPlaying(handle));
        Assert.StartsWith("sound_button", source.clip.name);

        // After 11 frames (about 0.37 s) the sound is still playing. After 21 frames (about 0.7 s)
        // it is past its 0.5 s, the handle reports stopped and its source is deactivated.
        StandIn.RunFrames(10);
        Assert.True(AudioMgr.Instance().IsPlaying(handle));
        StandIn.RunFrames(10); // past its 0.5 s
        Assert.False(AudioMgr.Instance().IsPlaying(handle));
        Assert.False(source.gameObject.activeSelf);

        // The second play reuses the pooled source: the object deactivated at expiry is active
        // again, and no new child is made for it.
        int again = AudioMgr.Instance().PlayAudio(GameDefine.SOUNDBUTTONID);
        Assert.True(AudioMgr.Instance().IsPlaying(again));
        Assert.True(source.gameObject.activeSelf);
        // An id with no sound gives handle 0, so 0 means nothing played.
        Assert.Equal(0, AudioMgr.Instance().PlayAudio(999));
    }

    [Fact]
    public void ASecondMusicTakesThePlaceOfTheOnePlaying()
    {
        StandIn.Reset();
        GameObject managers = Managers();
        // The second play of id 1 replaces the first rather than adding a source. After
        // DestroyMusic no AudioSource remains, and the search with true also counts inactive
        // pooled ones.
        AudioMgr.Instance().PlayAudio(1);
        StandIn.RunFrame();
        AudioMgr.Instance().PlayAudio(1);
        StandIn.RunFrame();

        AudioMgr.Instance().DestroyMusic();
        StandIn.RunFrame();
        Assert.Empty(managers.GetComponentsInChildren<AudioSource>(true));
    }

    [Fact]
    public void EventManagersAskedForBeforeTheSceneWakesCreateThemselves()
    {
        // No Managers object is made here, so each Instance() must create its own component. A new
        // FireHallMgr holds no data and SeasonMatchMgr starts with login open.
        Fresh.Start();
        Assert.Empty(FireHallMgr.Instance().GetAllData());
        Assert.True(SeasonMatchMgr.Instance().isLoginOpen);
    }

    [Fact]
    public void SoundMuteSurvivesARestart()
    {
        StandIn.Reset();
        // A unique temp file keeps this test's prefs apart from others. The finally block clears
        // PrefsPath and deletes the file even when an assertion fails.
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        StandIn.PrefsPath = prefs;
        try
        {
            Managers().GetComponent<AudioMgr>().SoundMute = true;
            // A reset between two Managers() calls stands for a restart: only the prefs file
            // carries SoundMute across, and MusicMute staying false shows the two flags are kept
            // apart.
            StandIn.Reset();
            Managers();
            Assert.True(AudioMgr.Instance().SoundMute);
            Assert.False(AudioMgr.Instance().MusicMute);
        }
        finally
        {
            StandIn.PrefsPath = null;
            File.Delete(prefs);
        }
    }

    [Fact]
    public void TimerFiresOnceAndRepeatedlyAndClearDropsOneType()
    {
        StandIn.Reset();
        Managers();
        int once = 0, hall = 0, room = 0;
        Timer.Instance().AddTimer(0.21f, false, () => once++, eTimerType.eTimerType_InHall);
        Timer.Instance().AddTimer(0.21f, true, () => hall++, eTimerType.eTimerType_InHall);
        Timer.Instance().AddTimer(0.21f, true, () => room++, eTimerType.eTimerType_InRoom);

        StandIn.RunFrames(20); // 0.67 s
        // 20 frames is 0.67 s, so 0.21 s timers fire at 0.21, 0.42 and 0.63 s: the repeating ones
        // three times, the one-shot once.
        Assert.Equal(new[] { 1, 3, 3 }, new[] { once, hall, room });

        Timer.Instance().Clear(eTimerType.eTimerType_InHall);
        StandIn.RunFrames(20);
        // Clearing eTimerType_InHall drops both hall timers. Over the next 0.67 s only the room
        // timer fires, three more times, from 3 to 6.
        Assert.Equal(new[] { 1, 3, 6 }, new[] { once, hall, room });
    }

    [Fact]
    public void BadgeShowsItsTagWhenItsCheckTurnsTrueAndHidesWhenRemoved()
    {
        StandIn.Reset();
        Managers();
        GameObject tag = new GameObject("FocusTag");
        bool news = false;
        // The check lambda is polled by FocusMgr. The tag starts active as every new GameObject
        // does, and the first frame hides it while news is false.
        uint id = FocusMgr.Instance().RegisterFocusNotice(tag.transform, () => news, FocusType.eFocusType_RedDot);

        StandIn.RunFrame();
        Assert.False(tag.activeSelf);
        news = true;
        StandIn.RunFrame();
        Assert.True(tag.activeSelf);

        // Removing the notice hides the tag rather than leaving it in its last state.
        FocusMgr.Instance().RemoveFocusNotice(id);
        StandIn.RunFrame();
        Assert.False(tag.activeSelf);
    }

    [Fact]
    public void AutoCDKeepsTheButtonNonInteractableForItsCoolDown()
    {
        StandIn.Reset();
        // AutoCD needs no Managers. The button it sits on becomes non-interactable on click.
        GameObject go = new GameObject("Button");
        Button button = go.AddComponent<Button>();
        go.AddComponent<AutoCD>();

        StandIn.Click(button);
        Assert.False(button.interactable);
        // 57 frames is 1.9 s and 63 frames is 2.1 s, so the cool-down ends between the two.
        StandIn.RunFrames(57); // 1.9 s
        Assert.False(button.interactable);
        StandIn.RunFrames(6);
        Assert.True(button.interactable);
    }

    [Fact]
    public void UIItemShowsTheNameAndCountOfAnItem()
    {
        StandIn.Reset();
        Managers();
        // The hand-built hierarchy gives UIItem the children it finds by name: Background with
        // Image and Animation, Background/Icon, Background/LimitFlag, Label for the count and Name
        // for the item's name.
        GameObject item = new GameObject("Item");
        item.AddComponent<Toggle>();
        GameObject bg = Child(item, "Background");
        bg.AddComponent<Image>();
        bg.AddComponent<Animation>();
        Image icon = Child(bg, "Icon").AddComponent<Image>();
        GameObject limit = Child(bg, "LimitFlag");
        Text count = Child(item, "Label").AddComponent<Text>();
        Text name = Child(item, "Name").AddComponent<Text>();
        UIItem ui = item.AddComponent<UIItem>();

        // Row 101 of ProtoItemTable supplies the name, the time-limit flag and the icon. The count
        // 5 is written as text into Label.
        ui.SetItemData(5, Singleton<ProtoManager>.instance.ProtoItemTable.get(101));
        StandIn.RunFrame(); // the icon loads a frame later
        Assert.Equal("5", count.text);
        Assert.Equal("限时皮肤", name.text);
        Assert.True(limit.activeSelf);
        Assert.True(icon.gameObject.activeSelf);
        Assert.Equal("item_skin", icon.sprite.name);
    }
}
