/*
 * Decodes a server reply holding a single 64-bit roleid after msgid and hands the new Data to
 * listeners through Process. Each decode allocates its own Data while reusing one read stream,
 * which is first reloaded with the incoming bytes. Marshal and Unmarshal share the two-field
 * order: a 16-bit msgid, then a 64-bit roleid.
 */
using System;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class del_black_role_s2c : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 1005;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public del_black_role_s2c() 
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
			// An empty event means nothing handles the reply, so it is logged as an error and
			// otherwise dropped.
			if(onReceiveEvent != null)
				onReceiveEvent(data);
			else
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "del_black_role_s2c" + " no handle ");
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
            public System.UInt64 roleid;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  1005;
		roleid  =  0;
            }

            public Data(  System.UInt64 roleid ) 
            {
                this.msgid  =  1005;
		 this.roleid = roleid;
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
			 os.Marshal( roleid );
		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            // msgid is read from the stream, replacing the 1005 set by the constructor.
		            msgid = os.Unmarshal_ushort();
			 roleid = os.Unmarshal_ulong();
		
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
			// roleid 9 prints as (1005,9,).
			s.Append( roleid ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
