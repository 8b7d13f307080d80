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
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0] == "show")
            return true;
        switch (words[0])
        {
            case "quit":
                return false;
            case "frames":
                Frames(int.Parse(words[1]));
                return true;
            case "click":
            case "toggle":
            case "type":
                GameObject target = Find(words.Length > 1 ? words[1] : "");
                if (target == null)
                    Console.WriteLine("no such object: " + (words.Length > 1 ? words[1] : ""));
                else if (words[0] == "type")
                    StandIn.Type(target.GetComponent<InputField>(), words.Length > 2 ? words[2] : "");
                else
                    StandIn.Click(target);
                Frames(10);
                return true;
            case "drag":
                string[] by = words.Length > 2 ? words[2].Split(' ') : new string[0];
                if (by.Length < 2 || !StandIn.Drag(Find(words[1]), new Vector2(float.Parse(by[0]), float.Parse(by[1]))))
                    Console.WriteLine("nothing to drag: " + line);
                Frames(10);
                return true;
            default:
                Console.WriteLine("commands: click <Panel>/<path>, type <Panel>/<path> <text>, toggle <Panel>/<path>, drag <Panel>/<path> <dx> <dy>, frames <n>, show, quit");
                return true;
        }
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

    // <Panel>/<path>: a panel of the scene and an object under it.
    static GameObject Find(string path)
    {
        int slash = path.IndexOf('/');
        string panelName = slash < 0 ? path : path.Substring(0, slash);
        foreach (GameObject panel in s_panels)
        {
            if (panel.name != panelName)
                continue;
            if (slash < 0)
                return panel;
            Transform child = panel.transform.Find(path.Substring(slash + 1));
            return child == null ? null : child.gameObject;
        }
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
        Console.Write(screen.Append("> ").ToString());
    }

    static void Describe(Transform parent, string path, StringBuilder screen)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf)
                continue;
            string childPath = path + child.name;
            InputField field = child.GetComponent<InputField>();
            Toggle toggle = child.GetComponent<Toggle>();
            Dropdown dropdown = child.GetComponent<Dropdown>();
            Text text = child.GetComponent<Text>();
            if (dropdown != null)
                screen.AppendLine("  " + childPath + " " + string.Join(" | ", dropdown.options.ConvertAll(o => o.text)) + " (" + dropdown.value + ")");
            else if (field != null)
                screen.AppendLine("  " + childPath + " [" + field.text + "]");
            else if (toggle != null)
                screen.AppendLine("  " + childPath + (toggle.isOn ? " (on)" : " (off)"));
            else if (child.GetComponent<Button>() != null)
                screen.AppendLine("  " + childPath + " <button>" + (child.GetComponent<Button>().interactable ? "" : " (off)"));
            else if (text != null && !string.IsNullOrEmpty(text.text))
                screen.AppendLine("  " + childPath + ": " + text.text);
            if (field == null && dropdown == null)
                Describe(child, childPath + "/", screen);
        }
    }
}
