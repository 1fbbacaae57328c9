namespace HTTP {
	public class BaseHTTP {
		/// <summary>
		/// HTTP ends every header line with this pair of bytes.
		/// </summary>
		protected static byte[] EOL = { 13, 10 }; // { '\r', '\n' }
	}
}
