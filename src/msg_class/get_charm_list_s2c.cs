/*
 * Parses and builds message 3522, which holds a role id, a type, two unsigned counters and a list
 * of charmfriendly records. Unmarshal reads the scalar fields first, then a ushort count and that
 * many charmfriendly entries, each reading itself from the reused stream. Process then passes the
 * Data to subscribed listeners or logs an error when none exist. Marshal writes exactly the same
 * sequence, so the two methods must change together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    /// <summary>
    /// Message 3522: the charm ranking of a player.
    /// </summary>
    public class get_charm_list_s2c : IProtocol {

        public static readonly ushort MSGID = 3522;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:get_charm_list_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        /// <summary>
        /// There is one stream per protocol object, and each Unmarshal call reloads it.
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
        public ulong roleid;
        public ushort type;
        public uint charm;
        public uint selftofriendly;
        /// <summary>
        /// The default constructor builds this list empty; the five-argument constructor keeps the
        /// caller's list, which must not be null when Marshal reads its Count.
        /// </summary>
        public List<charmfriendly> list;

        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 3522;
            roleid = 0;
            type = 0;
            charm = 0;
            selftofriendly = 0;
            list = new List<charmfriendly>();
        }

        public Data(ulong roleid, ushort type, uint charm, uint selftofriendly, List<charmfriendly> list) {
            msgid = 3522;
            this.roleid = roleid;
            this.type = type;
            this.charm = charm;
            this.selftofriendly = selftofriendly;
            this.list = list;
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(roleid);
            os.Marshal(type);
            os.Marshal(charm);
            os.Marshal(selftofriendly);
            // The count comes before the entries and is cast from int to ushort, so only up to
            // 65535 entries can be described correctly.
            os.Marshal((ushort)list.Count);
            foreach(var _iter_ in list)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            msgid = os.Unmarshal_ushort();
            roleid = os.Unmarshal_ulong();
            type = os.Unmarshal_ushort();
            charm = os.Unmarshal_uint();
            selftofriendly = os.Unmarshal_uint();
            // The list is emptied before the loop; if the count read is 0 the list stays empty,
            // and for 3 the loop reads three new charmfriendly objects and appends them in stream
            // order.
            list.Clear();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                charmfriendly v = new charmfriendly();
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
        /// Role 1, type 0, charm 50, selftofriendly 4 and an empty list give (3522,1,0,50,4,[]).
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(roleid).Append(',');
            builder.Append(type).Append(',');
            builder.Append(charm).Append(',');
            builder.Append(selftofriendly).Append(',');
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
