using System;
using System.Net.Sockets;
using System.IO;

namespace HTTP {
	/// <summary>
	/// HTTP Connection.
	/// </summary>
	public class HttpConnection : IDisposable
	{
		public string	host;
		public int		port;
		public TcpClient	client;
		public Stream 	stream;
		
		public HttpConnection ()
		{
		}

		/// <summary>
		/// host and port must be set first. The stream is not opened here and must be assigned
		/// before Dispose.
		/// </summary>
		public void Connect ()
		{
			client = new TcpClient();
			client.Connect(host, port);
		}

		#region IDisposable implementation
		public void Dispose ()
		{
			stream.Dispose ();
			// Close lets go of the client's socket, so the socket is closed first.
			client.Client.Close();
			client.Close();
		}
		#endregion
	}
}
