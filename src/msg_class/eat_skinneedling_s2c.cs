/*
 * Encodes and decodes message 2326, which reports a player id, two ball ids, a list of created
 * ball objects and a float weight. Process passes decoded data to listeners or logs an error when
 * none are registered. Unmarshal refills a single Data held by the protocol object, so each call
 * returns the same instance and overwrites what the previous call produced. Data keeps a queue of
 * ball objects, seeded with 10. Before each read it moves the previous message's balls back into
 * that queue so they can be reused.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    public class eat_skinneedling_s2c : IProtocol {

        public static readonly ushort MSGID = 2326;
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
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:eat_skinneedling_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
    
        /// <summary>
        /// Created once with the protocol object; a caller that keeps a result past the next
        /// Unmarshal must copy it.
        /// </summary>
        Data data = new Data();
        public object Unmarshal(byte[] stream) {
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


        
        
    public class Data : IMarshal {
        /// <summary>
        /// Seed size of ballPool; the pool grows past it when a message carries more balls than are
        /// queued.
        /// </summary>
        const int poolCount = 10;
        public ushort msgid;
        public ulong playerid;
        public ushort playballid;
        public ushort skinneedlingballid;
        public List<ball> createballs;
        public float playballweight;

        Queue<ball> ballPool = new Queue<ball>();
        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2326;
            playerid = 0;
            playballid = 0;
            skinneedlingballid = 0;
            createballs = new List<ball>();
            playballweight = 0.0f;
            for (int i = 0; i < poolCount; i++) {
                this.ballPool.Enqueue(new ball());
            }
        }

        public Data(ulong playerid, ushort playballid, ushort skinneedlingballid, List<ball> createballs, float playballweight) {
            msgid = 2326;
            this.playerid = playerid;
            this.playballid = playballid;
            this.skinneedlingballid = skinneedlingballid;
            this.createballs = createballs;
            this.playballweight = playballweight;
            for (int i = 0; i < poolCount; i++) {
                this.ballPool.Enqueue(new ball());
            }
        }
        
        /// <summary>
        /// Order: msgid, playerid, playballid, skinneedlingballid, count, balls, playballweight.
        /// The weight comes after the variable-length list, so a reader must consume the whole list
        /// before reaching it.
        /// </summary>
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal(playerid);
            os.Marshal(playballid);
            os.Marshal(skinneedlingballid);
            os.Marshal((ushort)createballs.Count);
            foreach(var _iter_ in createballs)
            {
                os.Marshal(_iter_);
            }
            os.Marshal(playballweight);
            return os;
        }

        /// <summary>
        /// InfoToPool runs first so that createballs is empty before the count is read. Example:
        /// with 10 queued, a message with 4 balls leaves 6. A next message with 12 returns the 4
        /// (back to 10), takes all 10 and builds 2 new ones.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            InfoToPool();
            msgid = os.Unmarshal_ushort();
            playerid = os.Unmarshal_ulong();
            playballid = os.Unmarshal_ushort();
            skinneedlingballid = os.Unmarshal_ushort();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                ball v = Getball();
                v.Unmarshal(os);
                createballs.Add(v);
            }
            playballweight = os.Unmarshal_float();

            return os;
        }

        void InfoToPool() {
            for (int i = 0; i < createballs.Count; i++) {
                ballPool.Enqueue(createballs[i]);
            }
            createballs.Clear();
        }

        ball Getball() {
            var info = ballPool.Count > 0 ? ballPool.Dequeue() : new ball();
            return info;
        }

        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// playballweight follows the closing bracket without a comma, as in
        /// "(2326,7,1,2,[b1,]0.5,)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append(playerid).Append(',');
            builder.Append(playballid).Append(',');
            builder.Append(skinneedlingballid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in createballs)
            {
                builder.Append(_iter_).Append(',');
            }
            builder.Append(']');
            builder.Append(playballweight).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
        
    }
    
    
    }
}
