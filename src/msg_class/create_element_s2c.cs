/*
 * Decodes and encodes a server message that carries a list of element_data records, and dispatches
 * decoded results to registered listeners. Unmarshal keeps one Data instance and one read stream
 * for the life of the protocol object, so each decode overwrites the object returned by the
 * previous one. Data recycles element_data objects through a queue pre-filled with 2500 instances.
 * A decode first puts the current list entries back in the queue, then takes one per incoming
 * record, allocating only when the queue is empty. The wire layout is msgid, a 16-bit count, then
 * each element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace msg_class {
	public class create_element_s2c : IProtocol
	{
	    public  static readonly System.UInt16 MSGID = 2317;
	    public  static System.UInt16 GetMsgId() 
	    {
	        return MSGID;
	    }

	    public create_element_s2c() 
		{
		}

		private OctetsStream unmarshalOct = new OctetsStream();

		private Data data = new Data();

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
			// With no listener attached, the message is dropped and only an error is logged.
			if(onReceiveEvent != null)
				onReceiveEvent(data);
			else
				UnityEngine.Debug.LogError("!!!!!!!! error: s2c " + " msgname:" + "create_element_s2c" + " no handle ");
		}

		public byte[] Marshal (object data) 
		{
			var os = new OctetsStream();
			((Data)data).Marshal(os);
			return os.GetBytes();
		}

		public object Unmarshal (byte[] stream) 
		{
			// The same stream and data object are reused on every call, so a caller that keeps the
			// returned object will see it rewritten by the next decode.
			unmarshalOct.Replace(stream);
			unmarshalOct.Init();
			 data.Unmarshal(unmarshalOct);
			 return data;
		}




        public class Data : IMarshal {
		private const int poolCount = 2500;
            public System.UInt16 msgid;
            public List<element_data> elementdata;

		private Queue<element_data> elementdataPool = new Queue<element_data>();
            private OctetsStream _os_ = new OctetsStream();
            public Data() 
            {
                this.msgid  =  2317;
		elementdata = new  List<element_data>();

			for(int i=0; i<poolCount ;i++)
			{
				elementdataPool.Enqueue( new element_data() );
			}

            }

            public Data(  List<element_data> elementdata ) 
            {
                this.msgid  =  2317;
		// The caller's list is stored by reference, so a later Unmarshal moves its entries into
		// the pool and clears that same list.
		this.elementdata = elementdata;

			for(int i=0; i<poolCount ;i++)
			{
				elementdataPool.Enqueue( new element_data() );
			}

            }

		        public OctetsStream Marshal(OctetsStream os) {
		            os.Marshal(msgid);
			os.Marshal((System.UInt16)elementdata.Count);
				foreach( element_data i in elementdata )
				{
					os.Marshal(i);
				}

		            return os;
		        }

		        public OctetsStream Unmarshal(OctetsStream os) {

		// Example: a decode of 3 elements leaves the pool at 2497. The next call returns those 3
		// (2500), and a message of 5 then dequeues 5, leaving 2495.
		InfoToPool();

		            msgid = os.Unmarshal_ushort();
			for(int n=os.Unmarshal_ushort();n>0;--n)
			{
				element_data element = GetElementPool();
				element.Unmarshal(os);
				this.elementdata.Add(element);
			}


		            return os;
		        }
		
		private void InfoToPool()
		{
			for( var i=0; i<elementdata.Count; i++ )
			{
				elementdataPool.Enqueue( elementdata[i] );
			}
			this.elementdata.Clear();
		}

		element_data GetElementPool()
		{
			var r = elementdataPool.Count > 0 ? elementdataPool.Dequeue() : new element_data();
			return r;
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
			s.Append( '[' );
		foreach(element_data i in  elementdata )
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
