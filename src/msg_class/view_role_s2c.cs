/*
 * Decodes message 3502, a player's profile: role id, name, icon id, sex, signature and play count.
 * Unmarshal creates a Data and reads the leading msgid and then these fields from the shared input
 * stream. It reads them in exactly the order Data.Marshal writes them, and Process then passes the
 * result to the listeners. Reordering any field on one side shifts every field read after it on
 * the other.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3502: the profile of the player asked for.
    /// </summary>
    public class view_role_s2c : IProtocol {

        public static readonly ushort MSGID = 3502;
        private event ProtocolDelegate onReceiveEvent;
        public static ushort GetMsgId() {
            return MSGID;
        }

        public void AddReceiveListener(ProtocolDelegate p) {
            onReceiveEvent += p;
        }

        public void RemoveReceiveListener(ProtocolDelegate p) {
            onReceiveEvent -= p;
        }

        /// <summary>
        /// Listeners receive a plain object and must cast it to view_role_s2c.Data to reach the
        /// profile fields.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:view_role_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public ulong roleid;
        public string name;
        public ushort iconid;
        public ushort sex;
        public string signature;
        public uint playcounts;

        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// Strings start empty rather than null, so a default Data prints as "(3502,0,,0,0,,0,)".
        /// </summary>
        public Data() {
            msgid = 3502;
            roleid = 0;
            name = "";
            iconid = 0;
            sex = 0;
            signature = "";
            playcounts = 0;
        }

        /// <summary>
        /// Stores name and signature as given; a null argument is not replaced with an empty string
        /// here.
        /// </summary>
        public Data(ulong roleid, string name, ushort iconid, ushort sex, string signature, uint playcounts) {
            msgid = 3502;
            this.roleid = roleid;
            this.name = name;
            this.iconid = iconid;
            this.sex = sex;
            this.signature = signature;
            this.playcounts = playcounts;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(roleid);
            os.Marshal(name);
            os.Marshal(iconid);
            os.Marshal(sex);
            os.Marshal(signature);
            os.Marshal(playcounts);
            return os;
        }

        /// <summary>
        /// Mirrors Marshal step by step: name is read before iconid and signature before
        /// playcounts, and each read consumes what the matching write produced.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            roleid = os.Unmarshal_ulong();
            name = os.Unmarshal_string();
            iconid = os.Unmarshal_ushort();
            sex = os.Unmarshal_ushort();
            signature = os.Unmarshal_string();
            playcounts = os.Unmarshal_uint();

            return os;
        }

        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Strings are appended without quoting, so the name and signature appear between the
        /// commas exactly as stored.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(roleid).Append(',');
            builder.Append(name).Append(',');
            builder.Append(iconid).Append(',');
            builder.Append(sex).Append(',');
            builder.Append(signature).Append(',');
            builder.Append(playcounts).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
