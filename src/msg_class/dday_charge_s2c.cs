/*
 * Decodes a server reply holding a 64-bit lefttime, two 16-bit values, a counted list of itemdata
 * and a trailing 16-bit value. Unmarshal creates a fresh Data per message, so the items list
 * starts empty and each record is decoded into a newly allocated itemdata. The read stream is
 * shared across calls and reloaded before each decode. protodaychargegold comes after the whole
 * item list, so reading it depends on every item consuming exactly what it wrote.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class dday_charge_s2c : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 1012;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public dday_charge_s2c() 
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
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "dday_charge_s2c" + " no handle ");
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
            public System.UInt64 lefttime;
            public System.UInt16 daychargegold;
            public System.UInt16 isreward;
            public List<itemdata> items;
            public System.UInt16 protodaychargegold;
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  1012;
		lefttime = 0;
	  daychargegold  =  0;
	  isreward  =  0;
		items = new  List<itemdata>();
	  protodaychargegold  =  0;
            }

            public Data( System.UInt64 lefttime,  System.UInt16 daychargegold,  System.UInt16 isreward,  List<itemdata> items,  System.UInt16 protodaychargegold ) 
            {
                this.msgid  =  1012;
		this.lefttime = lefttime;
		 this.daychargegold = daychargegold;
		 this.isreward = isreward;
		// The caller's list is stored by reference rather than copied into a new list.
		this.items = items;
		 this.protodaychargegold = protodaychargegold;
            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
		os.Marshal(lefttime);
			 os.Marshal( daychargegold );
			 os.Marshal( isreward );
			// The count is sent as 16 bits, so Unmarshal loops at most 65535 times per message.
			os.Marshal((System.UInt16)items.Count);
				foreach( itemdata i in items )
				{
					os.Marshal(i);
				}

			 os.Marshal( protodaychargegold );
		
		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {
		            msgid = os.Unmarshal_ushort();
		lefttime = os.Unmarshal_ulong();
			 daychargegold = os.Unmarshal_ushort();
			 isreward = os.Unmarshal_ushort();
			// Items are appended to the existing list, which is empty only because this Data was
			// just constructed. Calling Unmarshal twice on one object would accumulate both lists.
			for(int n=os.Unmarshal_ushort();n>0;--n)
			{
				itemdata item = new itemdata();
				item.Unmarshal(os);
				this.items.Add(item);
			}
			 protodaychargegold = os.Unmarshal_ushort();
		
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
			s.Append( lefttime ).Append( ',' );
			s.Append( daychargegold ).Append( ',' );
			s.Append( isreward ).Append( ',' );
			s.Append( '[' );
		foreach(itemdata i in  items )
		{
			s.Append( i ).Append(',');
		}
			s.Append( ']' );
			// No comma separates the list from the next value. lefttime 60, daychargegold 10,
			// isreward 1, no items and protodaychargegold 20 print as (1012,60,10,1,[]20,).
			s.Append( protodaychargegold ).Append( ',' );
			            s.Append( ')' );
            return s.ToString();
          }
		}
	}
}
