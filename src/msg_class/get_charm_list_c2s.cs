/*
 * Builds and parses message 3521, a request that carries an http_auth block ahead of a role id and
 * a type. Both Data constructors ask NetworkManager.Instance() for the auth tied to this msgid. A
 * Data can therefore be made only when that singleton can supply it, and this includes the Data
 * that Unmarshal creates before reading. Bytes go out as msgid, auth, roleid, type, and Process
 * hands parsed data to the listeners or logs an error.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3521: asks for the charm ranking of a player (type 0 this week, 1 last week).
    /// </summary>
    public class get_charm_list_c2s : IProtocol {

        public static readonly ushort MSGID = 3521;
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

        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:get_charm_list_c2s no handle ");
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
        public http_auth auth;
        public ulong roleid;
        public ushort type;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3521;
            // The auth is fetched here rather than passed in, so callers set only roleid and type.
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            roleid = 0;
            type = 0;
        }

        public Data(ulong roleid, ushort type) {
            msgid = 3521;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.roleid = roleid;
            this.type = type;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            // auth is written as a nested record right after msgid, so the reader must consume it
            // before roleid.
            os.Marshal(auth);
            os.Marshal(roleid);
            os.Marshal(type);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Reads into the auth object obtained in the constructor instead of a new one,
            // overwriting its fields with the received values.
            auth.Unmarshal(os);
            roleid = os.Unmarshal_ulong();
            type = os.Unmarshal_ushort();

            return os;
        }

        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            // auth appears through its own ToString; roleid 9 and type 1 end the text with ,9,1,).
            builder.Append(auth).Append(',');
            builder.Append(roleid).Append(',');
            builder.Append(type).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
