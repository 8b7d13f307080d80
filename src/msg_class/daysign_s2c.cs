/*
 * Decodes a server reply holding a single 16-bit daysign value and hands the resulting Data to
 * registered listeners through Process. Unmarshal builds a new Data per message but reuses one
 * read stream, loading the new bytes into it before reading. The wire layout is msgid then
 * daysign, both 16-bit, and Marshal and Unmarshal must keep that order.
 */
using System;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class daysign_s2c : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 872;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public daysign_s2c() 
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
			// Without any listener the message is dropped and only an error is logged.
			if(onReceiveEvent != null)
				onReceiveEvent(data);
			else
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "daysign_s2c" + " no handle ");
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
            public System.UInt16 daysign;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  872;
		 daysign  =  0;
            }

            public Data(  System.UInt16 daysign ) 
            {
                this.msgid  =  872;
		 this.daysign = daysign;
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
			 os.Marshal( daysign );
		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            // msgid is taken from the stream, so it replaces the 872 set by the
		            // constructor with whatever the sender wrote.
		            msgid = os.Unmarshal_ushort();
			 daysign = os.Unmarshal_ushort();
		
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
			// For daysign 3 the output is (872,3,), with a trailing comma after each field.
			s.Append( daysign ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
