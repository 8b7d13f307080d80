// Stand-in for the chat SDK's Java class com.mivenix.XXqqkp.ChatMgr. CallChatMethod takes a function
// id and a JSON packet; the SDK keeps the conversations (by the other party's user name) and their
// messages in memory, and answers as the SDK does, through the game object "AndroidInterface"'s
// ReceiveChatCallBack on a later frame, with {"CallBack": kind, "Data": {...}}: "Receive" for a
// message sent (a team line once, for the sender's own copy) or received, "History" for each stored
// message asked for, "Conversation" for a conversation created. Logging in (function 1, with your
// UserName) delivers the messages that other players left for you, from the chat service's seed
// ChatMgr.json.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace com.mivenix.XXqqkp
{
    public class ChatMgr
    {
        public const int FUN_LOGIN = 1;
        public const int FUN_SEND = 21;
        public const int FUN_DELETE_CONV = 25;
        public const int FUN_ENTER_CONV = 28;
        public const int FUN_ENTER_GROUP = 29;
        public const int FUN_EXIT_CONV = 30;
        public const int FUN_HISTORY = 34;
        public const int FUN_RESET_UNREAD = 49;
        public const int FUN_CREATE_CONV = 52;

        class Conversation
        {
            public string ConvID;
            public string ConvType;
            public List<Dictionary<string, string>> Messages = new List<Dictionary<string, string>>();
            public int Unread;
        }

        static Dictionary<string, Conversation> s_convs = new Dictionary<string, Conversation>();
        static string s_current;
        static long s_lastDate;
        static int s_convCount;
        static Dictionary<string, List<Dictionary<string, string>>> s_waiting;

        // Every call made, as (function id, packet).
        public static readonly List<KeyValuePair<int, string>> Calls = new List<KeyValuePair<int, string>>();

        public static void CallChatMethod(com.unity3d.player.UnityPlayerActivity activity, int funId, string args)
        {
            Calls.Add(new KeyValuePair<int, string>(funId, args));
            Dictionary<string, string> packet = args == null ? new Dictionary<string, string>()
                : JsonSerializer.Deserialize<Dictionary<string, string>>(args);
            string userName = Get(packet, "UserName");
            switch (funId)
            {
                case FUN_LOGIN:
                    if (s_waiting == null)
                        using (System.IO.Stream seed = typeof(ChatMgr).Assembly.GetManifestResourceStream("ChatMgr.json"))
                            s_waiting = JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(seed);
                    List<Dictionary<string, string>> waiting;
                    if (s_waiting.Remove(userName, out waiting))
                        foreach (Dictionary<string, string> msg in waiting)
                            Receive(Get(msg, "FromUserName"), Get(msg, "Text"), Get(msg, "ExtraValue"));
                    break;
                case FUN_SEND:
                    // A team line is a send to each member: the sender is answered for his own copy only.
                    Store(userName, Get(packet, "ConvType"), Get(packet, "FromUserName"), Get(packet, "Text"), Get(packet, "ExtraValue"), false,
                        Get(packet, "ConvType") != "corps" || userName == Get(packet, "FromUserName"));
                    break;
                case FUN_DELETE_CONV:
                    s_convs.Remove(userName);
                    break;
                case FUN_ENTER_CONV:
                case FUN_ENTER_GROUP:
                    s_current = userName;
                    break;
                case FUN_EXIT_CONV:
                    s_current = null;
                    break;
                case FUN_HISTORY:
                    Conversation history;
                    if (s_convs.TryGetValue(userName, out history))
                    {
                        foreach (Dictionary<string, string> msg in history.Messages)
                        {
                            Dictionary<string, string> copy = new Dictionary<string, string>(msg);
                            copy["ReqType"] = Get(packet, "ReqType");
                            Answer("History", copy);
                        }
                    }
                    break;
                case FUN_RESET_UNREAD:
                    Conversation conv;
                    if (s_convs.TryGetValue(userName, out conv)) conv.Unread = 0;
                    break;
                case FUN_CREATE_CONV:
                    Conversation created = Conv(userName, Get(packet, "ConvType"));
                    Dictionary<string, string> target = new Dictionary<string, string>();
                    target["ConvID"] = created.ConvID;
                    target["ConvType"] = created.ConvType;
                    target["UserName"] = userName;
                    target["GroupID"] = Get(packet, "GroupId");
                    target["GroupName"] = Get(packet, "GroupName");
                    target["CreateConvType"] = Get(packet, "CreateConvType");
                    Answer("Conversation", target);
                    break;
            }
        }

        // A message from another player reaches this device.
        static void Receive(string fromUserName, string text, string extraValue)
        {
            Store(fromUserName, "single", fromUserName, text, extraValue, fromUserName != s_current, true);
        }

        // A fresh install: no conversations, no calls.
        public static void Reset()
        {
            s_convs.Clear();
            s_current = null;
            s_convCount = 0;
            s_waiting = null;
            Calls.Clear();
        }

        static void Store(string convUser, string convType, string fromUserName, string text, string extraValue, bool unread, bool answer)
        {
            Conversation conv = Conv(convUser, convType);
            // Times are in milliseconds and never repeat.
            s_lastDate = Math.Max(s_lastDate + 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            Dictionary<string, string> msg = new Dictionary<string, string>();
            msg["Date"] = s_lastDate.ToString();
            msg["FromUserName"] = fromUserName;
            msg["ExtraValue"] = extraValue ?? string.Empty;
            msg["Text"] = text;
            msg["ConvID"] = conv.ConvID;
            msg["ConvType"] = conv.ConvType;
            conv.Messages.Add(msg);
            if (unread) conv.Unread++;
            if (answer) Answer("Receive", msg);
        }

        static Conversation Conv(string userName, string convType)
        {
            Conversation conv;
            if (!s_convs.TryGetValue(userName, out conv))
            {
                conv = new Conversation();
                conv.ConvID = "conv" + (++s_convCount);
                conv.ConvType = string.IsNullOrEmpty(convType) ? "single" : convType;
                s_convs[userName] = conv;
            }
            return conv;
        }

        static string Get(Dictionary<string, string> packet, string key)
        {
            string value;
            return packet.TryGetValue(key, out value) ? value : string.Empty;
        }

        static void Answer(string kind, Dictionary<string, string> data)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["CallBack"] = kind;
            answer["Data"] = data;
            StandIn.UnitySendMessage("AndroidInterface", "ReceiveChatCallBack", JsonSerializer.Serialize(answer));
        }
    }
}
