/*
 * Builds the request to rejoin a room by key. Data carries msgid, playerid and roomkey, and the
 * protocol object marshals it, or decodes it through a stream it keeps for Unmarshal. It holds no
 * auth block, so its layout is a ushort, a ulong, then the string as OctetsStream encodes it.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2302 to the room server: rejoins the room of that key; answered with join_room_s2c.
    /// </summary>
    public class reconnect_room_c2s : IProtocol {

        /// <summary>
        /// Must match the literal 2302 in Data's constructors.
        /// </summary>
        public static readonly ushort MSGID = 2302;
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
                // Logs only when nothing is listening; the decoded data is then discarded.
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:reconnect_room_c2s no handle ");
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
        public ulong playerid;
        public string roomkey;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2302;
            playerid = 0;
            roomkey = "";
        }

        /// <summary>
        /// Sets all three fields; msgid is fixed, and only playerid and roomkey vary.
        /// </summary>
        public Data(ulong playerid, string roomkey) {
            msgid = 2302;
            this.playerid = playerid;
            this.roomkey = roomkey;
        }
        
        /// <summary>
        /// Writes the fields in declaration order, which Unmarshal must follow.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(playerid);
            os.Marshal(roomkey);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            playerid = os.Unmarshal_ulong();
            // The key is read last, after msgid and playerid.
            roomkey = os.Unmarshal_string();

            return os;
        }

        /// <summary>
        /// Clears the kept stream first so that each call returns only this message's bytes.
        /// </summary>
        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// For playerid 7 and roomkey "r1", the text is "(2302,7,r1,)"; the key is not quoted.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(playerid).Append(',');
            builder.Append(roomkey).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
