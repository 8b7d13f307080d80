/*
 * Encodes a client request carrying an authentication block and the 64-bit id of one role, with
 * msgid first. Both constructors fetch auth from NetworkManager using the message id. Unmarshal
 * fills that same auth object from the stream before reading the id. Listeners registered with
 * AddReceiveListener receive whatever Process is given, and with none only an error is logged.
 */
using System;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class del_attention_c2s : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 659;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public del_attention_c2s() 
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
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "del_attention_c2s" + " no handle ");
		}

		public byte[] Marshal (object data) 
		{
			var os = new OctetsStream();
			((Data)data).Marshal(os);
			return os.GetBytes();
		}

		/// <summary>
		/// A new Data per decode means the auth lookup in its constructor runs on every call. The
		/// stream object itself is shared and reloaded each time.
		/// </summary>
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
            public http_auth auth;
            public System.UInt64 delroleid;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  659;
		auth = LuaFramework.NetworkManager.Instance().GetHttpAuth(msgid);
	  delroleid  =  0;
            }

            public Data(  System.UInt64 delroleid ) 
            {
                this.msgid  =  659;
		auth = LuaFramework.NetworkManager.Instance().GetHttpAuth(msgid);
		 this.delroleid = delroleid;
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
		os.Marshal(auth);
			 // The id follows auth as 64 bits, and Unmarshal reads it with Unmarshal_ulong at the
			 // same position.
			 os.Marshal( delroleid );
		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            msgid = os.Unmarshal_ushort();
		auth.Unmarshal(os);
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
			// auth appears through its own ToString, between msgid and delroleid.
			s.Append( auth ).Append( ',' );
			s.Append( delroleid ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
