/*
 * Encodes and decodes message 2354, whose payload is a list of eatball_weight entries. Process
 * passes a decoded object to registered listeners. Marshal writes a given Data into a new stream.
 * Unmarshal keeps one Data and one input stream for the life of the protocol object, so every call
 * returns the same Data refilled in place, and a caller that needs the contents after the next
 * Unmarshal must copy them first. Data reuses eatball_weight objects through an internal queue
 * instead of allocating new ones for each message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaFramework;

namespace msg_class {
    public class eat_more_balls_s2c : IProtocol {

        public static readonly ushort MSGID = 2354;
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
        /// Calls every registered listener with the decoded object; with no listener it only logs
        /// an error and the data goes nowhere.
        /// </summary>
        public void Process(object data) {
            if (onReceiveEvent != null) {
                onReceiveEvent(data);
            }
            else {
                UnityEngine.Debug.LogError("!!!!!!!! error: s2c  msgname:eat_more_balls_s2c no handle ");
            }
        }
        
        public byte[] Marshal(object data) {
            OctetsStream os = new OctetsStream();
            ((Data)data).Marshal(os);
            return os.GetBytes();
        }

        OctetsStream unmarshalOct = new OctetsStream();
    
        /// <summary>
        /// Shared result object: each Unmarshal overwrites it, so references handed out earlier see
        /// the new contents.
        /// </summary>
        Data data = new Data();
        public object Unmarshal(byte[] stream) {
            unmarshalOct.Replace(stream);unmarshalOct.Init();
            data.Unmarshal(unmarshalOct);

            return data;
        }


        
        
    public class Data : IMarshal {
        /// <summary>
        /// Each constructor queues this many eatball_weight objects to seed the pool.
        /// </summary>
        const int poolCount = 50;
        public ushort msgid;
        public List<eatball_weight> balls;

        Queue<eatball_weight> eatBallPool = new Queue<eatball_weight>();
        OctetsStream _os_ = new OctetsStream();
        public Data() {
            msgid = 2354;
            balls = new List<eatball_weight>();
            for (int i = 0; i < poolCount; i++) {
                this.eatBallPool.Enqueue(new eatball_weight());
            }
        }

        public Data(List<eatball_weight> balls) {
            msgid = 2354;
            this.balls = balls;
            for (int i = 0; i < poolCount; i++) {
                this.eatBallPool.Enqueue(new eatball_weight());
            }
        }
        
        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(msgid);
            os.Marshal((ushort)balls.Count);
            foreach(var _iter_ in balls)
            {
                os.Marshal(_iter_);
            }
            return os;
        }

        /// <summary>
        /// Reads in Marshal's order: msgid, a 16-bit count, then that many entries. Example: after
        /// a call with 3 entries the pool holds 47. A following call with 5 first returns the 3,
        /// which brings the pool back to 50, then takes 5, leaving 45. With 60 entries the pool
        /// runs dry after 50 and 10 new objects are made; the next call returns all 60, so the pool
        /// grows to 60.
        /// </summary>
        public OctetsStream Unmarshal(OctetsStream os) {
            InfoToPool();
            msgid = os.Unmarshal_ushort();
            for(int len = os.Unmarshal_ushort();len > 0;len --)
            {
                eatball_weight v = Geteatball();
                if (v != null)
                {
                    v.Unmarshal(os);
                    balls.Add(v);
                }
            }

            return os;
        }

        /// <summary>
        /// Returns every entry of the previous message to the pool before a new read.
        /// eatball_weight.Unmarshal clears its own id list, so reused objects do not carry old ids
        /// forward.
        /// </summary>
        void InfoToPool() {
            for (int i = 0; i < balls.Count; i++) {
                eatBallPool.Enqueue(balls[i]);
            }
            balls.Clear();
        }

        eatball_weight Geteatball() {
            var info = eatBallPool.Count > 0 ? eatBallPool.Dequeue() : new eatball_weight();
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
        /// Example: two entries give "(2354,[e1,e2,])", where e1 and e2 are each entry's own
        /// ToString; list items keep a trailing comma and no comma follows the closing bracket.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(msgid).Append(',');
            builder.Append('[');
            foreach(var _iter_ in balls)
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
