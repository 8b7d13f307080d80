/*
 * Decodes the red-packet exchange news list under message id 4607 and hands it to subscribed
 * handlers. The nested Data holds msgid and a list of hongbaonew entries. On the wire the list is
 * a ushort count followed by each entry, and every entry is written or read by its own Marshal and
 * Unmarshal. Unmarshal creates a fresh Data per call, which starts with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4607 reply: the latest red-packet exchanges of the players.
    /// </summary>
    public class exchange_hongbao_news_s2c : IProtocol {

        public static readonly ushort MSGID = 4607;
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
        /// With no subscriber the decoded list is dropped and an error is logged.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:exchange_hongbao_news_s2c no handle ");
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if data is not this class's nested Data.
        /// </summary>
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Shared by all decodes on this instance; Replace loads the bytes and Init runs before
        /// Data reads.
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
        public List<hongbaonew> news;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4607;
            news = new List<hongbaonew>();
        }

        /// <summary>
        /// Keeps the list reference given; a null list would make Marshal and ToString throw on
        /// Count or foreach.
        /// </summary>
        public Data(List<hongbaonew> news) {
            msgid = 4607;
            this.news = news;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            // The count is written as a ushort, so a list must stay within 65535 entries for the
            // reader's count to match the entries that follow.
            os.Marshal((ushort)news.Count);
            foreach(var _iter_ in news)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            // Clearing first means decoding into a reused Data replaces the list instead of
            // appending to it.
            news.Clear();
            // Counts down from the value read; a count of 0 leaves the list empty, and a count of
            // 3 reads three entries in stream order.
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                hongbaonew v = new hongbaonew();
                v.Unmarshal(os);
                news.Add(v);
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
        /// Shows entries in brackets with a comma after each, e.g. two entries give (4607,[a,b,]).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in news)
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
