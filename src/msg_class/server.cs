/*
 * Serializes one server entry as two strings, an int and a ushort, in the order address, port,
 * name, gate id. Unmarshal reads the same order, and ToBytes returns the bytes for the current
 * values.
 */
using System.Text;

namespace msg_class {
    /// <summary>
    /// A server that the client can join: its address and port, its name, then the gate id.
    /// </summary>
    public class server : IMarshal {
        /// <summary>
        /// Both strings start as empty strings rather than null in the parameterless constructor.
        /// </summary>
        public string serverip;
        public int port;
        public string servername;
        public ushort servergateid;
        OctetsStream _os_ = new OctetsStream();
        public server() {
            serverip = "";
            port = 0;
            servername = "";
            servergateid = 0;
        }

        public server(string serverip, int port, string servername, ushort servergateid) {
            this.serverip = serverip;
            this.port = port;
            this.servername = servername;
            this.servergateid = servergateid;
        }

        public OctetsStream Marshal(OctetsStream os) {
            os.Marshal(serverip);
            os.Marshal(port);
            os.Marshal(servername);
            os.Marshal(servergateid);
            return os;
        }

        public OctetsStream Unmarshal(OctetsStream os) {
            serverip = os.Unmarshal_string();
            // Port is read as an int between the two strings, so the four reads must follow
            // exactly this order to line up with Marshal.
            port = os.Unmarshal_int();
            servername = os.Unmarshal_string();
            servergateid = os.Unmarshal_ushort();
            return os;
        }

        public byte[] ToBytes()
        {
            _os_.Clear();
            _os_.Init();
            Marshal(_os_);
            return _os_.GetBytes();
        }
        /// <summary>
        /// Default values print as (,0,,0,) since both strings are empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('(');
            builder.Append(serverip).Append(',');
            builder.Append(port).Append(',');
            builder.Append(servername).Append(',');
            builder.Append(servergateid).Append(',');
            builder.Append(')');

            return builder.ToString();
        }
    }
}
