/*
 * Encodes a client request carrying an authentication block and a 16-bit daysign value, and can
 * decode the same layout back into a Data object for listeners. Every Data constructor asks
 * NetworkManager for the auth block keyed by the message id, so building or decoding a message
 * depends on that manager. Fields are written as msgid, auth, daysign and must be read back in
 * that order.
 */
using System;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class daysign_c2s : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 871;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public daysign_c2s() 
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
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "daysign_c2s" + " no handle ");
		}

		public byte[] Marshal (object data) 
		{
			var os = new OctetsStream();
			((Data)data).Marshal(os);
			return os.GetBytes();
		}

		public object Unmarshal (byte[] stream) 
		{
			// A fresh Data is built per call, while the read stream is shared and reloaded with
			// the new bytes before reading.
			var data = new Data();
			unmarshalOct.Replace(stream);
			unmarshalOct.Init();
			 data.Unmarshal(unmarshalOct);
			 return data;
		}




        public class Data : IMarshal {
            public System.UInt16 msgid;
            public http_auth auth;
            public System.UInt16 daysign;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  871;
		auth = LuaFramework.NetworkManager.Instance().GetHttpAuth(msgid);
		 daysign  =  0;
            }

            public Data(  System.UInt16 daysign ) 
            {
                this.msgid  =  871;
		auth = LuaFramework.NetworkManager.Instance().GetHttpAuth(msgid);
		 this.daysign = daysign;
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
		os.Marshal(auth);
			 os.Marshal( daysign );
		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            msgid = os.Unmarshal_ushort();
		// Decodes into the auth object the constructor obtained rather than creating a new one.
		auth.Unmarshal(os);
			 daysign = os.Unmarshal_ushort();
		
		            return os;
		        }
		
			public byte[] ToBytes()
			{
				// _os_ is reused by every ToBytes call, so it is cleared and reinitialized before
				// encoding to keep earlier output out of the result.
				_os_.Clear();
				_os_.Init();
				Marshal( _os_ );
				return _os_.GetBytes();
			}
		        public override string ToString() {
		            StringBuilder s = new StringBuilder();
		            s.Append('(');
		            s.Append( msgid ).Append( ',' );
			s.Append( auth ).Append( ',' );
			s.Append( daysign ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
