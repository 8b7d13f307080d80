/*
 * Defines the handler for message 108 and its nested Data payload. The payload holds the message
 * id, an http_auth block from NetworkManager, guestid, loginmodel, and three member strings.
 * Callers build a Data, and either constructor asks NetworkManager for the auth block keyed by
 * 108. Marshal then turns the Data into bytes through a fresh stream. Unmarshal decodes bytes into
 * a new Data through a stream kept on the handler. Process forwards a decoded object to
 * subscribers, or logs an error when there are none.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 108 request: logs a role in, as a guest (guestid, empty for a new guest) or with an account.
    /// </summary>
    public class role_login_c2s : IProtocol {

        /// <summary>
        /// Both Data constructors hard-code the same 108 into msgid and into the auth lookup.
        /// </summary>
        public static readonly ushort MSGID = 108;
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
        /// Subscribers run in subscription order with the same object. With none registered, the
        /// data is dropped after an error log.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:role_login_c2s no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException unless data is this handler's nested Data. Each call fills
        /// its own new stream.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream shared by all Unmarshal calls on this handler. Replace loads the bytes and
        /// Init prepares them before Data reads.
        /// </summary>
        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    /// <summary>
    /// Fields are written and read in declaration order: msgid, auth, guestid, loginmodel,
    /// memberid, memberpwd, loginkey.
    /// </summary>
    public class Data : IMarshal {
        public ushort msgid;
        public http_auth auth;
        public string guestid;
        public short loginmodel;
        public string memberid;
        public string memberpwd;
        public string loginkey;

        OctetsStream _os_ = new OctetsStream();
        /// <summary>
        /// Every string starts empty rather than null, and loginmodel starts at 0.
        /// </summary>
        public Data() {
            msgid = 108;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            guestid = "";
            loginmodel = 0;
            memberid = "";
            memberpwd = "";
            loginkey = "";
        }

        /// <summary>
        /// msgid and auth are not parameters; both come from the fixed id 108.
        /// </summary>
        public Data(string guestid, short loginmodel, string memberid, string memberpwd, string loginkey) {
            msgid = 108;
            auth = NetworkManager.Instance().GetHttpAuth(msgid);
            this.guestid = guestid;
            this.loginmodel = loginmodel;
            this.memberid = memberid;
            this.memberpwd = memberpwd;
            this.loginkey = loginkey;
        }
        
        /// <summary>
        /// auth goes through the stream's own overload right after msgid, so auth's encoded length
        /// decides where guestid begins.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(auth);
            os.Marshal(guestid);
            os.Marshal(loginmodel);
            os.Marshal(memberid);
            os.Marshal(memberpwd);
            os.Marshal(loginkey);
            return os;
        }

        /// <summary>
        /// Reads into the existing auth object, then the five remaining fields in Marshal's order.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            auth.Unmarshal(os);
            guestid = os.Unmarshal_string();
            loginmodel = os.Unmarshal_short();
            memberid = os.Unmarshal_string();
            memberpwd = os.Unmarshal_string();
            loginkey = os.Unmarshal_string();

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
            builder.Append(auth).Append(',');
            builder.Append(guestid).Append(',');
            builder.Append(loginmodel).Append(',');
            builder.Append(memberid).Append(',');
            builder.Append(memberpwd).Append(',');
            builder.Append(loginkey).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
