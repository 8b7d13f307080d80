/*
 * Holds one guestbook entry and encodes it as twelve fields with no message id. Marshal writes id,
 * playerid, name, icon, sex, date, fabulous, content, reply, replyname, replycontent and privce in
 * that order. Unmarshal reads them in the same order, so a field that is added or moved must
 * change in both.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A guestbook message: its id, the author (id, name, icon, sex 0 boy 1 girl), the time in
    /// seconds, its likes and text, whether it answers another message (reply 1, with that
    /// message's author and text), and whether it is private (privce 1).
    /// </summary>
    public class leavemsg : IMarshal {
        public string id;
        public ulong playerid;
        public string name;
        public ushort icon;
        public ushort sex;
        public ulong date;
        public uint fabulous;
        public string content;
        public ushort reply;
        public string replyname;
        public string replycontent;
        public ushort privce;
        OctetsStream _os_ = new OctetsStream();
        public leavemsg() {
            id = "";
            playerid = 0;
            name = "";
            icon = 0;
            sex = 0;
            date = 0;
            fabulous = 0;
            content = "";
            // replyname and replycontent are written even when reply is 0, as empty strings by
            // default.
            reply = 0;
            replyname = "";
            replycontent = "";
            privce = 0;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(id);
            os.Marshal(playerid);
            os.Marshal(name);
            os.Marshal(icon);
            os.Marshal(sex);
            os.Marshal(date);
            os.Marshal(fabulous);
            os.Marshal(content);
            os.Marshal(reply);
            os.Marshal(replyname);
            os.Marshal(replycontent);
            os.Marshal(privce);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            id = os.Unmarshal_string();
            playerid = os.Unmarshal_ulong();
            name = os.Unmarshal_string();
            icon = os.Unmarshal_ushort();
            sex = os.Unmarshal_ushort();
            date = os.Unmarshal_ulong();
            fabulous = os.Unmarshal_uint();
            content = os.Unmarshal_string();
            reply = os.Unmarshal_ushort();
            replyname = os.Unmarshal_string();
            replycontent = os.Unmarshal_string();
            privce = os.Unmarshal_ushort();
            return os;
        }

        public byte[] ToBytes()
        {
            // _os_ is shared by every ToBytes call on this object, so it is reset before each
            // write.
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        public override string ToString()
        {
            // Only id, playerid, name and content are printed, e.g. (m1,42,n,hi,). The other eight
            // fields are left out, so two entries that differ only in, say, date print alike.
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(id).Append(',');
            builder.Append(playerid).Append(',');
            builder.Append(name).Append(',');
            builder.Append(content).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
