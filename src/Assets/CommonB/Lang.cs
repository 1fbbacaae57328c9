/*
 * Loads a key=value text asset lazily on the first Get and answers lookups from it, returning
 * %key% for missing keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace Assets.CommonB
{
	public class Lang : MonoBehaviour
	{
		public TextAsset textAsset;

		/// <summary>
		/// Set even when textAsset is missing, so an asset assigned later is never read.
		/// </summary>
		bool inited;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();

		void Init()
		{
			if(!inited)
			{
				if(textAsset)
				{
					StringReader reader = new StringReader(textAsset.text);
					string line;
					while((line = reader.ReadLine()) != null)
					{
						int index = line.IndexOf('=');

						string key, value;
						if(index == -1)
						{
							// A line with no '=' maps to itself, so 'Play' gives both key and
							// value 'Play'.
							key = value = line;
						}
						else
						{
							key = line.Substring(0, index);
							value = line.Substring(index+1, line.Length - index - 1);
						}
						key = key.Trim();
						if(string.IsNullOrEmpty(key))
							continue;

						// The first definition of a key wins, and later duplicates are skipped.
						if(dictionary.ContainsKey(key))
							continue;

						value = value.Trim();

						// A literal backslash-n in the file becomes a real line break.
						if(value.Contains("\\n")) 
							value = value.Replace("\\n", "\n");

						dictionary.Add(key, value);
					}
				}
				inited = true;
			}
		}
		
		public string Get(string key)
		{
			Init();

			string res;
			if(dictionary.TryGetValue(key, out res))
			{
				return res;
			}
			
			return "%"+key+"%";
		}
	}
}
