/*
 * Decodes a server message holding a 32-bit buffid, a 16-bit effectid and a counted list of 16-bit
 * balls values after msgid. Unmarshal builds a fresh Data per message, so balls starts empty and
 * receives exactly the decoded entries. It reuses one read stream that is reloaded before each
 * decode. The decoded object then goes to listeners via Process, which logs an error when none are
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class del_ballbuff_s2c : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 2386;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public del_ballbuff_s2c() 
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
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "del_ballbuff_s2c" + " no handle ");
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
            public System.UInt32 buffid;
            public System.UInt16 effectid;
            public List<System.UInt16> balls;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  2386;
		buffid  =  0;
	  effectid  =  0;
		balls = new  List<System.UInt16>();
            }

            public Data(  System.UInt32 buffid,  System.UInt16 effectid,  List<System.UInt16> balls ) 
            {
                this.msgid  =  2386;
		 this.buffid = buffid;
		 this.effectid = effectid;
		// The list is stored by reference, and a null list would make Marshal throw when it reads
		// Count.
		this.balls = balls;
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
			 os.Marshal( buffid );
			 os.Marshal( effectid );
			// The list length is prefixed as 16 bits. Unmarshal reads that count first, then
			// exactly that many values.
			os.Marshal((System.UInt16)balls.Count);
				foreach( System.UInt16 i in balls )
				{
					os.Marshal(i);
				}

		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            msgid = os.Unmarshal_ushort();
			 buffid = os.Unmarshal_uint();
			 effectid = os.Unmarshal_ushort();
			// A zero count skips the loop, leaving balls empty but not null.
			for(int n=os.Unmarshal_ushort();n>0;--n)
			{
				System.UInt16 ball = os.Unmarshal_ushort();
				this.balls.Add(ball);
			}

		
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
			s.Append( buffid ).Append( ',' );
			s.Append( effectid ).Append( ',' );
			// buffid 7, effectid 3 and balls [1,2] print as (2386,7,3,[1,2,]), with no comma after
			// the list.
			s.Append( '[' );
		foreach(System.UInt16 i in  balls )
		{
			s.Append( i ).Append(',');
		}
			s.Append( ']' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
