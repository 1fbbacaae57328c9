/*
 * Persists named sets of string settings as key=value text files under
 * Application.persistentDataPath/Prefs. Prefs caches one PrefStore per name and loads its file the
 * first time that name is requested, so every later request shares the same in-memory store.
 * PrefStore keeps all values as strings, converting ints and floats on the way in and out, and
 * writes to disk only when Save is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

namespace Assets.CommonB
{
	public class Prefs
	{
		public static Pref Default { get { return GetPref("default"); } }

		static Pref current;
		public static Pref Current
		{
			get
			{
				// On the first read with nothing assigned, falls back to the 'default' store.
				return current ?? (current = Default);
			}
			set
			{
				current = value;
			}
		}

		static Dictionary<string, PrefStore> dict = new Dictionary<string, PrefStore>();

		public static Pref GetPref(string key)
		{
		    PrefStore pref;
            if (!dict.TryGetValue(key, out pref))
            {
                // The store is cached before loading, so it stays cached even if its file is
                // missing or fails to read.
                pref = new PrefStore(key);
                dict[key] = pref;
                pref.Load(GetPathForPref(pref));
            }
            return pref;
		}

		public static void Save(PrefStore pref)
		{
            pref.Save(GetPathForPref(pref));
		}

		static string GetPathForPref(PrefStore pref)
		{
            // A store named 'default' maps to <persistentDataPath>/Prefs/default.pref.
            return string.Format("{0}/Prefs/{1}.pref", Application.persistentDataPath, pref.name);
		}
	}

	public class PrefStore : Pref
	{
		public string name;
		Dictionary<string, string> dict = new Dictionary<string, string>();

		public PrefStore(string name)
		{
			this.name = name;
		}
		
		#region Set
		
		public void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}
		
		public void SetFloat(string key, float value)
		{
			SetString(key, value.ToString());
		}
		
		public void SetString(string key, string value)
		{
			dict[key] = value;
		}
		
		#endregion
		
		#region Get
		
		public int GetInt(string key)
		{
			return GetInt(key, 0);
		}
		
		public int GetInt(string key, int def)
		{
			string s = GetString(key, null);
			
			int value;
			
			// Missing, empty or non-numeric values all return def; for example, '12a' gives def.
			if(!string.IsNullOrEmpty(s) && int.TryParse(s, out value))
			{
				return value;
			}
			
			return def;
		}
		
		public float GetFloat(string key)
		{
			return GetFloat(key, 0);
		}
		
		public float GetFloat(string key, float def)
		{
			string s = GetString(key, null);
			
			float value;
			
			if(!string.IsNullOrEmpty(s) && float.TryParse(s, out value))
			{
				return value;
			}
			
			return def;
		}
		
		public string GetString(string key)
		{
			return GetString(key, null);
		}
		
		public string GetString(string key, string def)
		{
			string res;
			
			if(dict.TryGetValue(key, out res))
			{
				return res;
			}
			
			return def;
		}
		
		#endregion
		
		public bool HasKey(string key)
		{
			return dict.ContainsKey(key);
		}
		
		public void DeleteKey(string key)
		{
			dict.Remove(key);
		}
		
		public void DeleteAll()
		{
			dict.Clear();
		}
		
		public void Save()
		{
			Prefs.Save(this);
		}

		public void Save(string path)
		{
			// An empty store deletes its file instead of writing an empty one.
			if(dict.Keys.Count == 0)
			{
                if (File.Exists(path)) File.Delete(path);
			}
			else
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				try
				{
				    // Overwrites the whole file with one key=value line per entry; write errors
				    // are logged, not thrown.
				    using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
				    {
				        foreach (var pair in dict)
				        {
				            writer.WriteLine(pair.Key + "=" + pair.Value);
				        }
				    }
				}
				catch(Exception e)
				{
				    Debug.LogException(e);
				}
			}
		}

		public void Load(string path)
		{
			if (File.Exists(path))
			{
				try
				{
				    using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
				    {
				        string line;
				        while ((line = reader.ReadLine()) != null)
				        {
				            int index = line.IndexOf('=');

				            // Splits at the first '=' without trimming, so 'a=b=c' loads key 'a'
				            // with value 'b=c'; lines without '=' are skipped.
				            if (index >= 0)
				            {
				                string key = line.Substring(0, index);
				                string val = line.Substring(index + 1);

				                // Loaded values overwrite any in-memory value for the same key.
				                SetString(key, val);
				            }
				        }
				    }
				}
				catch (Exception e)
				{
				    Debug.LogException(e);
				}
			}
		}
	}
}
