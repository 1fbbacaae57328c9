using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;

namespace Assets.CommonB
{
	/// <summary>
	/// Per-frame handlers. Every frame they run in order until one returns true, meaning it took
	/// that frame's input, so the newest open panel gets Escape before the ones under it.
	/// </summary>
	public class BEvents : MonoBehaviour
	{
		class Entry
		{
			public Object owner;
			public Func<bool> handler;
		}

		static List<Entry> entries = new List<Entry>();
		static BEvents runner;

		/// <summary>
		/// first puts the handler before the others.
		/// </summary>
		public static void AddHandler(Object owner, Func<bool> handler, bool first)
		{
			EnsureRunner();
			var entry = new Entry { owner = owner, handler = handler };
			if(first)
				entries.Insert(0, entry);
			else
				entries.Add(entry);
		}

		public static void RemoveHandler(Object owner, Func<bool> handler)
		{
			entries.RemoveAll(e => e.owner == owner && e.handler == handler);
		}

		static void EnsureRunner()
		{
			if(!runner)
			{
				var go = new GameObject("BEvents");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<BEvents>();
			}
		}

		void Update()
		{
			// Handlers of destroyed owners are dropped.
			entries.RemoveAll(e => !e.owner);
			foreach(Entry e in entries.ToList())
			{
				if(e.handler())
					break;
			}
		}
	}
}
