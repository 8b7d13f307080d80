/*
 * Decodes a server reply holding a 32-bit result followed by a 64-bit delroleid. Each Unmarshal
 * call builds a new Data but reuses one read stream, reloading it with the message bytes first.
 * The decoded object is then passed to listeners through Process. The layout is msgid, result,
 * delroleid, and both directions must keep it.
 */
using System;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class del_all_message_s2c : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 721;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public del_all_message_s2c() 
		{
		}

		private OctetsStream unmarshalOct = new OctetsStream();
		private event ProtocolDelegate onReceiveEvent;
		public void AddReceiveListener(ProtocolDelegate p)
		{
			onReceiveEvent += p;
		}
		public void RemoveReceiveListener(ProtocolDelegate p)
		{
			onReceiveEvent -= p;
		}
		public void Process(object data)
		{
			if(onReceiveEvent != null)
				onReceiveEvent(data);
			else
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "del_all_message_s2c" + " no handle ");
		}

		public byte[] Marshal (object data) 
		{
			var os = new OctetsStream();
			((Data)data).Marshal(os);
			return os.GetBytes();
		}

		public object Unmarshal (byte[] stream) 
		{
			var data = new Data();
			unmarshalOct.Replace(stream);
			unmarshalOct.Init();
			 data.Unmarshal(unmarshalOct);
			 return data;
		}




        public class Data : IMarshal {
            public System.UInt16 msgid;
            /// <summary>
            /// result is 32 bits here, whereas del_attention_s2c uses 16. The width must match what
            /// the sender writes, or the fields after it shift.
            /// </summary>
            public System.UInt32 result;
            public System.UInt64 delroleid;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  721;
		result  =  0;
	  delroleid  =  0;
            }

            public Data(  System.UInt32 result,  System.UInt64 delroleid ) 
            {
                this.msgid  =  721;
		 this.result = result;
		 this.delroleid = delroleid;
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
			 os.Marshal( result );
			 os.Marshal( delroleid );
		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            msgid = os.Unmarshal_ushort();
			 // Unmarshal_uint matches the UInt32 written by Marshal, and the 64-bit id follows
			 // immediately after.
			 result = os.Unmarshal_uint();
			 delroleid = os.Unmarshal_ulong();
		
		            return os;
		        }
		
			public byte[] ToBytes()
			{
				_os_.Clear();
				_os_.Init();
				Marshal( _os_ );
				return _os_.GetBytes();
			}
		        public override string ToString() {
		            StringBuilder s = new StringBuilder();
		            s.Append('(');
		            s.Append( msgid ).Append( ',' );
			// result 0 and delroleid 42 print as (721,0,42,).
			s.Append( result ).Append( ',' );
			s.Append( delroleid ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
