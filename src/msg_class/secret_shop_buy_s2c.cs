/*
 * Handles message 4605, which carries only a msgid and a shop id. Received bytes go through the
 * endpoint's Unmarshal into a fresh Data. Process passes the result to the attached listeners, or
 * logs an error when none are attached. Marshal and ToBytes encode the two ushort fields in the
 * same order that Unmarshal reads them.
 */
using System;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 4605 reply: the shop id bought.
    /// </summary>
    public class secret_shop_buy_s2c : IProtocol {

        public static readonly ushort MSGID = 4605;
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
        /// Listeners receive the Data as a plain object and must cast it themselves.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:secret_shop_buy_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// Shared by all Unmarshal calls on this endpoint; each call replaces its contents with the
        /// new bytes.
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
        public ushort shopid;

        /// <summary>
        /// Private buffer for ToBytes. It is cleared and reset on each call, so the returned bytes
        /// cover only the current field values.
        /// </summary>
        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 4605;
            shopid = 0;
        }

        public Data(ushort shopid) {
            msgid = 4605;
            this.shopid = shopid;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(shopid);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            shopid = os.Unmarshal_ushort();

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
        /// Example: new Data(12) prints as (4605,12,).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(shopid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
