using UnityEngine;

namespace Assets.CommonB
{
	public static class FindExtensions
	{
		/// <summary>
		/// Fills an empty field with the scene's object of that type, if one is found; an assigned
		/// field stays as it is.
		/// </summary>
		public static void FindAndSetInNotNull<T>(this Component component, ref T field) where T : Object
		{
			if(!field)
			{
				field = Object.FindObjectOfType<T>();
			}
		}
	}
}
