/*
 * Builds a client request that carries only the message id and an authentication block fetched
 * from NetworkManager for that id. The class can also decode this layout and pass the decoded Data
 * to registered listeners through Process, which logs an error when there are none. Encoding
 * writes msgid then auth, and decoding reads them back in that order into the auth object the
 * constructor already obtained.
 */
using System;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class dday_charge_c2s : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 1011;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public dday_charge_c2s() 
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
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "dday_charge_c2s" + " no handle ");
		}

		/// <summary>
		/// Each call allocates its own stream, unlike ToBytes, which reuses _os_. data must be this
		/// class's Data, or the cast throws.
		/// </summary>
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
            public http_auth auth;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  1011;
		auth = LuaFramework.NetworkManager.Instance().GetHttpAuth(msgid);
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
		os.Marshal(auth);
		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            msgid = os.Unmarshal_ushort();
		auth.Unmarshal(os);
		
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
			// auth is printed through its own ToString, giving output such as (1011,<auth text>,).
			s.Append( auth ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
