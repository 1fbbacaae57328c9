/*
 * Keeps one object per uniqueName alive across scene loads; any later copy with the same name
 * destroys itself in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.CommonB
{
	public class DontDestroyOnLoad : MonoBehaviour
	{
		static Dictionary<string, GameObject> uniques = new Dictionary<string, GameObject>();

		public string uniqueName;
		
		void Awake()
		{
			GameObject prev;
			// prev is also checked because a destroyed object left in the static map compares
			// false, which lets a new copy take its place.
			if(uniques.TryGetValue(uniqueName, out prev) && prev)
			{
				Destroy(gameObject);
			}
			else
			{
				uniques[uniqueName] = gameObject;
			    DontDestroyOnLoad(gameObject);
			}
		}
	}
}
