using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// Paths and helpers shared by the framework.
    /// </summary>
    public static class Util {
        /// <summary>
        /// The folder that holds the game's data files (ProtoData and the like).
        /// </summary>
        public static string DataPath {
            get { return Application.streamingAssetsPath; }
        }

        /// <summary>
        /// The MD5 of the bytes as 32 lower-case hex digits.
        /// </summary>
        public static string md5(byte[] bytes) {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5.HashData(bytes)) {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
