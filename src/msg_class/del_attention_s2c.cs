/*
 * Decodes a server reply holding a 16-bit result and a 64-bit role id after msgid, and passes the
 * new Data to listeners through Process. Each decode allocates its own Data but shares one read
 * stream, which is reloaded from the incoming bytes before reading. The three fields must be
 * written and read in the same order and widths.
 */
using System;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class del_attention_s2c : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 660;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public del_attention_s2c() 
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
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "del_attention_s2c" + " no handle ");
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
            /// result is 16 bits here, unlike the 32-bit result in del_all_message_s2c, so the two
            /// replies cannot share a decoder.
            /// </summary>
            public System.UInt16 result;
            public System.UInt64 delroleid;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  660;
		result  =  0;
	  delroleid  =  0;
            }

            /// <summary>
            /// Passing values here sets the fields for encoding. Both constructors fix msgid at
            /// 660.
            /// </summary>
            public Data(  System.UInt16 result,  System.UInt64 delroleid ) 
            {
                this.msgid  =  660;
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
			 // Unmarshal_ushort must match the UInt16 written by Marshal, or delroleid would be
			 // read from the wrong offset.
			 result = os.Unmarshal_ushort();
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
			s.Append( result ).Append( ',' );
			s.Append( delroleid ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
