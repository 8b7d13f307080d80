/*
 * Defines the handler for message 109 and its nested Data payload. The payload holds the message
 * id, a result code, role id, key and guest id strings, two queue counters, and a length-prefixed
 * list of server records. Unmarshal fills a new Data from bytes through a stream kept on the
 * handler. Process passes that Data to every subscribed listener, or logs an error when there are
 * none. Marshal and Unmarshal must agree on field order, and the server list is encoded as a
 * ushort count followed by each server in list order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 109: the login result; the role, its session key and guest id, its place in the login queue (0 when it may enter at once) and the servers it may join.
    /// </summary>
    public class role_login_s2c : IProtocol {

        public static readonly ushort MSGID = 109;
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
        /// Subscribers are called in the order they were added. If none exist, the reply is dropped
        /// after the error log.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:role_login_s2c no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException for anything but this handler's nested Data, and writes into
        /// a new stream each call.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Shared by every Unmarshal call on this handler; Replace and Init load and prepare each
        /// new byte array.
        /// </summary>
        OctetsStream unmarshalOct = new OctetsStream();
        public object Unmarshal(byte[] stream) {
            Data data = new Data();
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


    public class Data : IMarshal {
        public ushort msgid;
        public ushort result;
        public ulong roleid;
        public string key;
        public string guestid;
        public uint queueid;
        public uint queuenum;
        /// <summary>
        /// After the parameterless constructor this list is empty but not null.
        /// </summary>
        public List<server> servers;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 109;
            result = 0;
            roleid = 0;
            key = "";
            guestid = "";
            queueid = 0;
            queuenum = 0;
            servers = new List<server>();
        }

        /// <summary>
        /// Keeps the caller's list reference rather than a copy, so later changes the caller makes
        /// to that list show up here.
        /// </summary>
        public Data(ushort result, ulong roleid, string key, string guestid, uint queueid, uint queuenum, List<server> servers) {
            msgid = 109;
            this.result = result;
            this.roleid = roleid;
            this.key = key;
            this.guestid = guestid;
            this.queueid = queueid;
            this.queuenum = queuenum;
            this.servers = servers;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(result);
            os.Marshal(roleid);
            os.Marshal(key);
            os.Marshal(guestid);
            os.Marshal(queueid);
            os.Marshal(queuenum);
            // The count is cast to ushort, so the list must hold at most 65535 servers for the
            // prefix to match what follows. For example, 3 servers write 3, then the three
            // records.
            os.Marshal((ushort)servers.Count);
            foreach(var _iter_ in servers)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            result = os.Unmarshal_ushort();
            roleid = os.Unmarshal_ulong();
            key = os.Unmarshal_string();
            guestid = os.Unmarshal_string();
            queueid = os.Unmarshal_uint();
            queuenum = os.Unmarshal_uint();
            // Clearing first means a Data that is unmarshalled twice holds only the second read's
            // servers.
            servers.Clear();
            // Counts down from the ushort just read. A count of 0 skips the loop and leaves
            // servers empty, and each pass consumes one full server record before the next.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                server v = new server();
                v.Unmarshal(os);
                servers.Add(v);
            }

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
            builder.Append(result).Append(',');
            builder.Append(roleid).Append(',');
            builder.Append(key).Append(',');
            builder.Append(guestid).Append(',');
            builder.Append(queueid).Append(',');
            builder.Append(queuenum).Append(',');
            // The servers are wrapped in brackets, each followed by a comma. Two servers give
            // [s1,s2,], where s1 and s2 are their own ToString output.
            builder.Append('[');
            foreach(var _iter_ in servers)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
