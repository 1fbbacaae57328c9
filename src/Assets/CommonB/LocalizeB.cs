/*
 * In Awake, writes the localized text for key into a TextMeshSet on the same object, if one
 * exists.
 */
using UnityEngine;

namespace Assets.CommonB
{
	public class LocalizeB : MonoBehaviour
	{
		public Lang lang;
		public string key;

		void Awake()
		{
			TextMeshSet tms = GetComponent<TextMeshSet>();
			if(tms)
			{
				tms.text = lang.Get(key);
			}
		}
	}
}
