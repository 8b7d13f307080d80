/*
 * Decodes and encodes message 4621, which carries former and current grade and star values, a
 * former rank number and a list of ShowItem entries. The outer class is the protocol endpoint:
 * Unmarshal turns received bytes into a Data, Process hands that object to any attached listeners,
 * and Marshal turns a Data back into bytes. Data owns the field order on the wire. Its Marshal and
 * Unmarshal must keep the same order for a round trip to work.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4621: the result of the last season.
    /// </summary>
    public class season_match_s2c : IProtocol {

        /// <summary>
        /// Fixed id that matches the msgid each Data constructor sets. GetMsgId returns it without
        /// needing an instance.
        /// </summary>
        public static readonly ushort MSGID = 4621;
        /// <summary>
        /// This is a multicast delegate. Subscribing the same handler twice makes Process call it
        /// twice, and removing a handler that was never added leaves the list unchanged.
        /// </summary>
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
            // With no subscriber, the decoded message is dropped after the error log rather than
            // kept for later.
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:season_match_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// One stream is reused by every Unmarshal call on this endpoint. Replace and Init load the
        /// new bytes and reset it before each read.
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
        public ushort hisgrade;
        public ushort hisstar;
        public ushort nowgrade;
        public ushort nowstar;
        public ushort hisrankno;
        /// <summary>
        /// Written as a ushort count followed by each item, so it must hold at most 65535 entries
        /// for the count to match the items written.
        /// </summary>
        public List<ShowItem> list;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4621;
            hisgrade = 0;
            hisstar = 0;
            nowgrade = 0;
            nowstar = 0;
            hisrankno = 0;
            list = new List<ShowItem>();
        }

        public Data(ushort hisgrade, ushort hisstar, ushort nowgrade, ushort nowstar, ushort hisrankno, List<ShowItem> list) {
            msgid = 4621;
            this.hisgrade = hisgrade;
            this.hisstar = hisstar;
            this.nowgrade = nowgrade;
            this.nowstar = nowstar;
            this.hisrankno = hisrankno;
            this.list = list;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(hisgrade);
            os.Marshal(hisstar);
            os.Marshal(nowgrade);
            os.Marshal(nowstar);
            os.Marshal(hisrankno);
            os.Marshal((ushort)list.Count);
            foreach(var _iter_ in list)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            // msgid is taken from the bytes, so after decoding it holds whatever the sender wrote,
            // not necessarily 4621.
            msgid = os.Unmarshal_ushort();
            hisgrade = os.Unmarshal_ushort();
            hisstar = os.Unmarshal_ushort();
            nowgrade = os.Unmarshal_ushort();
            nowstar = os.Unmarshal_ushort();
            hisrankno = os.Unmarshal_ushort();
            // Clearing first keeps entries from an earlier decode of the same object out of the
            // result.
            list.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ShowItem v = new ShowItem();
                v.Unmarshal(os);
                list.Add(v);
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
        /// <summary>
        /// With default values this yields (4621,0,0,0,0,0,[]). Each list entry is followed by a
        /// comma inside the brackets, but the closing bracket gets none.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(hisgrade).Append(',');
            builder.Append(hisstar).Append(',');
            builder.Append(nowgrade).Append(',');
            builder.Append(nowstar).Append(',');
            builder.Append(hisrankno).Append(',');
            builder.Append('[');
            foreach(var _iter_ in list)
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
