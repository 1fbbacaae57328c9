/*
 * Picks the unit whose name ends with the language code, ignoring case, and hands it to the
 * subclass's Execute.
 */
using UnityEngine;
using System.Linq;

namespace Assets.CommonB
{
	[ExecuteInEditMode]
	public abstract class LocalizationBase<UNIT> : MonoBehaviour where UNIT : UnityEngine.Object
	{
		public UNIT[] units;

		public void Execute(string language)
		{
			// With no match, FirstOrDefault yields null, and Execute receives null.
			var unit = units.Where(x => x.name.EndsWith(language, System.StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
			Execute(unit);
		}

		public abstract void Execute(UNIT unit);
	}
}
