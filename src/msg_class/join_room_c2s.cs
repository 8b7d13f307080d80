/*
 * Serializes and parses message 2300 for the room server. The outer protocol class converts
 * between byte arrays and its nested Data class, and passes decoded Data to subscribers. Data
 * holds the fields and writes or reads them on an OctetsStream. Outgoing, Marshal(object) casts to
 * Data and writes msgid, playerid, name and roomid in that order. Incoming, Unmarshal(byte[])
 * reads them back in the same order, so the two lists must change together.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2300 to the room server: joins the room of that id (0: any) as this player.
    /// </summary>
    public class join_room_c2s : IProtocol {

        public static readonly ushort MSGID = 2300;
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
        /// Every subscribed delegate runs in the order it was added, and one added twice runs
        /// twice. With no subscriber the data is only logged as an error and then dropped.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:join_room_c2s no handle ");
            }
        }
        
        /// <summary>
        /// The argument must be this class's Data; any other type throws InvalidCastException on
        /// the cast.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream serves every Unmarshal call on this instance: Replace loads the new bytes and
        /// Init runs before Data reads them.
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
        public ulong playerid;
        public string name;
        public int roomid;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            // Unmarshal overwrites msgid with whatever the bytes carry, so 2300 holds only for
            // objects built to send.
            msgid = 2300;
            playerid = 0;
            name = "";
            roomid = 0;
        }

        public Data(ulong playerid, string name, int roomid) {
            msgid = 2300;
            this.playerid = playerid;
            this.name = name;
            this.roomid = roomid;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(playerid);
            os.Marshal(name);
            os.Marshal(roomid);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            playerid = os.Unmarshal_ulong();
            name = os.Unmarshal_string();
            roomid = os.Unmarshal_int();

            return os;
        }

        public byte[] ToBytes()
        {
            // _os_ is shared by every ToBytes call on this object, so it is cleared and
            // initialised again before each write.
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
            builder.Append(playerid).Append(',');
            builder.Append(name).Append(',');
            builder.Append(roomid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
