/*
 * Parses key=value text into a dictionary with lowercased keys and answers case-insensitive
 * lookups.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

public class KeyValueReader
{
	Dictionary<string, string> dict = new Dictionary<string, string>();
	
	public KeyValueReader()
	{
	}
	
    public void Parse(string text)
    {
		StringReader reader = new StringReader(text);
		string line;
        while ((line = reader.ReadLine()) != null)
        {
            line = line.Trim();
            if (string.IsNullOrEmpty(line))
                continue;

            // Lines starting with '#' are treated as comments.
            if (line.StartsWith("#"))
                continue;
			
			string key, value;
			if(ReadKeyValue(line, out key, out value))
			{
				Add(key, value);
			}
        }
	}
	
	
	void Add(string key, string value)
	{
		key = key.ToLower();
		// Dictionary.Add throws on a repeated key, including one that differs only in case or that
		// came from an earlier Parse call.
		dict.Add(key, value);
	}
	
	bool ReadKeyValue(string line, out string key, out string value)
	{
		int i = line.IndexOf('=');
		// i > 0 rejects lines without '=' as well as lines whose key would be empty, such as '=x'.
		if(i > 0)
		{
			key = line.Substring(0, i).Trim();
			value = line.Substring(i+1).Trim();
			return true;
		}
		key = null;
		value = null;
		return false;
	}

	public bool Contains(string key)
	{
		return dict.ContainsKey(key.ToLower());
	}

	public bool TryGetValue(string key, out string value)
	{
		return dict.TryGetValue(key.ToLower(), out value);
	}
	
	public string[] Keys
	{
		get
		{
			return dict.Keys.ToArray();
		}
	}
	
	public string this[string key]
	{
		get
		{
			string value;
			if(dict.TryGetValue(key.ToLower(), out value))
			{
				return value;
			}
			// Unlike TryGetValue, a missing key throws here, reporting the key as the caller gave
			// it.
			throw new KeyNotFoundException(key);
		}
	}
}
