/*
 * Multi-valued header store with case-insensitive names, written out as one "name: value" line per
 * value, each followed by CRLF.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace HTTP {
	public class Headers
	{
		static byte [] EOL = { 13, 10};
		Dictionary <string, List <string>> headers = new Dictionary <string, List <string>>();

		public Headers ()
		{
		}

		public void Add (string name, string value)
		{
			GetAll(name).Add (value);
		}

		public string Get (string name)
		{
			List <string> h = GetAll (name);

			if (h.Count == 0)
				return string.Empty;
			return h [0];
		}

		public bool Contains (string name)
		{
			List <string> h = GetAll (name);

			if (h.Count == 0)
				return false;

			return true;
		}

		/// <summary>
		/// A linear case-insensitive scan; on a miss it adds and returns an empty list under the
		/// given spelling, so Get and Contains also register the name, and Keys then lists it.
		/// </summary>
		public List <string> GetAll (string name)
		{
			foreach (string k in headers.Keys) {
				if (string.Compare(name,k, true) == 0) {
					return headers[k];
				}
			}
			List <string> newlist = new List<string>();
			headers.Add(name, newlist);
			return(newlist);
		}

		public void Set (string name, string value)
		{
			List <string> hlist = GetAll (name);

			// Replaces every earlier value with the single new one.
			hlist.Clear ();
			hlist.Add (value);
		}

		public void Pop (string name)
		{
			foreach (string k in headers.Keys) {
				if (string.Compare(name, k, true) == 0) {
					headers.Remove(k);
					return;
				}
			}
		}

		public void Write (BinaryWriter stream)
		{
			// Names whose list is empty produce no output.
			foreach (string k in headers.Keys) {
				foreach (string v in headers[k]) {
					stream.Write(System.Text.Encoding.ASCII.GetBytes (k + ": " + v));
					stream.Write(EOL);
				}
			}
		}

		public List<string> Keys 
		{
			get 
			{
				return headers.Keys.ToList ();
			}
		}

		public void Clear ()
		{
			headers.Clear ();
		}
	}
}
