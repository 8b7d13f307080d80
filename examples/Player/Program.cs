// The start: does what the Unity player does for this game and no more. It starts the server
// stand-in on 127.0.0.1 (hall and room), builds the scene (Stage), runs frames, prints what is on
// screen after each command and reads typed commands.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using GameServer;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static List<GameObject> s_panels;

    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        StandIn.LogToConsole = false;
        var room = new RoomServer();
        room.Start();
        var hall = new HallServer();
        hall.RoomPort = room.Port;
        room.Hall = hall;
        hall.Start();
        AppConst.HttpUrl = hall.Url;

        s_panels = Stage.Build();

        Frames(10);
        Show();
        string line;
        while (!StandIn.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim()))
                break;
            Show();
        }
        hall.Stop();
        room.Stop();
    }

    // One typed command; false ends the program.
    static bool Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0] == "show")
            return true;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "quit":
                return false;
            case "frames":
                Frames(int.Parse(rest));
                return true;
            case "click":
            case "toggle":
            case "type":
            case "pick":
            case "drag":
                string arg = "";
                GameObject target = words[0] == "click" || words[0] == "toggle" ? Find(rest) : Find(rest, out arg);
                if (target == null)
                    Console.WriteLine("no such object: " + rest);
                else if (words[0] == "type")
                    StandIn.Type(target.GetComponent<InputField>(), arg);
                else if (words[0] == "pick")
                    Pick(target.GetComponent<Dropdown>(), arg);
                else if (words[0] == "drag")
                    StandIn.Drag(target, new Vector2(float.Parse(arg.Split(' ')[0]), float.Parse(arg.Split(' ')[1])));
                else
                    StandIn.Click(target);
                Frames(10);
                return true;
            default:
                Console.WriteLine("commands: click <Panel>/<path>, type <Panel>/<path> <text>, toggle <Panel>/<path>, pick <Panel>/<path> <option>, drag <Panel>/<path> <dx> <dy>, frames <n>, show, quit");
                return true;
        }
    }

    // A user's pick of the option of that text, which raises onValueChanged.
    static void Pick(Dropdown dropdown, string option)
    {
        int index = dropdown == null ? -1 : dropdown.options.FindIndex(o => o.text == option);
        if (index < 0)
            Console.WriteLine("no such option: " + option);
        else
            dropdown.value = index;
    }

    // Frames at the player's pace, so that replies from the servers arrive between them.
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            StandIn.RunFrame();
            Thread.Sleep((int)(StandIn.FrameDelta * 1000));
        }
    }

    // <Panel>/<path>: a panel of the scene and an object under it. A path may hold spaces; "Name#n"
    // is the n-th child of that name, "Name" the first.
    static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject found = s_panels.Find(panel => panel.name == parts[0]);
        for (int i = 1; found != null && i < parts.Length; i++)
        {
            string name = parts[i];
            int hash = name.LastIndexOf('#'), n;
            if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n))
                n = 1;
            else
                name = name.Substring(0, hash);
            Transform next = null;
            foreach (Transform child in found.transform)
            {
                if (child.name == name && --n == 0)
                {
                    next = child;
                    break;
                }
            }
            found = next == null ? null : next.gameObject;
        }
        return found;
    }

    // The longest start of the words that names an object; the words after it are the argument.
    static GameObject Find(string words, out string arg)
    {
        for (int end = words.Length; end > 0; end = words.LastIndexOf(' ', end - 1))
        {
            GameObject found = Find(words.Substring(0, end));
            if (found != null)
            {
                arg = words.Substring(end).Trim();
                return found;
            }
        }
        arg = "";
        return null;
    }

    // The tip of the moment, the active panels and, under each, its active texts, fields, lists,
    // toggles and buttons.
    static void Show()
    {
        var screen = new StringBuilder();
        GameObject tip = GameObject.Find("NoticeTip");
        if (tip != null)
            screen.AppendLine("(" + tip.GetComponent<Text>().text + ")");
        foreach (GameObject panel in s_panels)
        {
            if (!panel.activeInHierarchy)
                continue;
            screen.AppendLine("[" + panel.name + "]");
            Describe(panel.transform, "", screen);
        }
        // In a match, what the Unity player draws there: the balls with their names, and the map elements.
        foreach (RoomBall ball in UnityEngine.Object.FindObjectsOfType<RoomBall>())
            Draw("ball", ball, screen);
        foreach (Spore spore in UnityEngine.Object.FindObjectsOfType<Spore>())
            Draw("spore", spore, screen);
        foreach (SkinNeedling needle in UnityEngine.Object.FindObjectsOfType<SkinNeedling>())
            Draw("needle", needle, screen);
        foreach (Surprise surprise in UnityEngine.Object.FindObjectsOfType<Surprise>())
            Draw("surprise", surprise, screen);
        Console.Write(screen.Append("> ").ToString());
    }

    static void Draw(string kind, Component element, StringBuilder screen)
    {
        Text name = Array.Find(element.GetComponentsInChildren<Text>(), text => text.name == "Name");
        Vector3 position = element.transform.position;
        screen.Append("  " + kind + (name == null ? "" : " " + name.text) + " at (" + position.x.ToString("0.#") + ", "
            + position.y.ToString("0.#") + ") size " + element.transform.localScale.x.ToString("0.##"));
        // A ball's player faded by a hide, and the effects (a speed skill's, ...) that it wears.
        RoomBall ball = element as RoomBall;
        if (ball != null && ball.RoomPlayer != null && ball.RoomPlayer.GetAlpha() < 1)
            screen.Append(" alpha " + ball.RoomPlayer.GetAlpha().ToString("0.##"));
        foreach (Transform child in element.transform)
            if (child.name.StartsWith("effect_"))
                screen.Append(" " + child.name.Replace("(Clone)", ""));
        screen.AppendLine();
    }

    // The badges that FocusMgr lights on a control: a red dot, the shop's limit-buy, the fire hall's guide.
    static string Badges(Transform control)
    {
        string badges = "";
        foreach (string tag in new[] { "FocusTag", "LimitBuyTag", "GuideTag" })
        {
            Transform badge = control.Find(tag);
            if (badge != null && badge.gameObject.activeSelf)
                badges += " (" + tag + ")";
        }
        return badges;
    }

    static void Describe(Transform parent, string path, StringBuilder screen)
    {
        var seen = new Dictionary<string, int>();
        foreach (Transform child in parent)
        {
            int n;
            seen[child.name] = n = (seen.TryGetValue(child.name, out n) ? n : 0) + 1;
            if (!child.gameObject.activeSelf)
                continue;
            string childPath = path + child.name + (n > 1 ? "#" + n : "");
            InputField field = child.GetComponent<InputField>();
            Toggle toggle = child.GetComponent<Toggle>();
            Dropdown dropdown = child.GetComponent<Dropdown>();
            Text text = child.GetComponent<Text>();
            if (dropdown != null)
                screen.AppendLine("  " + childPath + " " + string.Join(" | ", dropdown.options.ConvertAll(o => o.text)) + " (" + dropdown.value + ")");
            else if (field != null)
                screen.AppendLine("  " + childPath + " [" + field.text + "]");
            else if (toggle != null)
                screen.AppendLine("  " + childPath + (toggle.isOn ? " (on)" : " (off)") + Badges(child));
            else if (child.GetComponent<Button>() != null)
                screen.AppendLine("  " + childPath + " <button>" + (child.GetComponent<Button>().interactable ? "" : " (off)") + Badges(child));
            else if (text != null && !string.IsNullOrEmpty(text.text))
                screen.AppendLine("  " + childPath + ": " + text.text);
            if (field == null && dropdown == null)
                Describe(child, childPath + "/", screen);
        }
    }
}
