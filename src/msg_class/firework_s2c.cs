/*
 * Carries message 2316, which holds a player id, a firework id and a gold amount. The bytes are
 * read into a Data record and passed to the listeners subscribed on this object, and Process logs
 * an error instead when no listener is attached. Marshal and Data.ToBytes write the same four
 * fields, msgid first, in the order Unmarshal reads them.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 2316 from the room server: a player set off a firework; gold is that player's gold left.
    /// </summary>
    public class firework_s2c : IProtocol {

        public static readonly ushort MSGID = 2316;
        private event ProtocolDelegate onReceiveEvent;
        public static ushort GetMsgId() {
            return MSGID;
        }

        /// <summary>
        /// Delegates combine, so adding the same handler twice makes Process call it twice, and
        /// each RemoveReceiveListener call takes away one copy.
        /// </summary>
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:firework_s2c no handle ");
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
        /// <summary>
        /// playerid is a ulong and gold is a signed int; Marshal and Unmarshal use the matching
        /// widths, so a type change here must be made in both and on the other end.
        /// </summary>
        public ulong playerid;
        public int fireworkid;
        public int gold;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2316;
            playerid = 0;
            fireworkid = 0;
            gold = 0;
        }

        public Data(ulong playerid, int fireworkid, int gold) {
            msgid = 2316;
            this.playerid = playerid;
            this.fireworkid = fireworkid;
            this.gold = gold;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(playerid);
            os.Marshal(fireworkid);
            os.Marshal(gold);
            return os;
        }

        /// <summary>
        /// Reads the fields in the same order Marshal writes them, overwriting the defaults set by
        /// the constructor.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            playerid = os.Unmarshal_ulong();
            fireworkid = os.Unmarshal_int();
            gold = os.Unmarshal_int();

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
        /// Player 5, firework 2 and gold 100 give (2316,5,2,100,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(playerid).Append(',');
            builder.Append(fireworkid).Append(',');
            builder.Append(gold).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
