using UnityEngine;

namespace Assets.CommonB
{
	/// <summary>
	/// Shows one string on several TextMeshes, such as a caption and its shadow.
	/// </summary>
	public class TextMeshSet : MonoBehaviour
	{
		public TextMesh[] textMeshes;

		string lastText;

		public string text
		{
			get
			{
				return lastText;
			}
			set
			{
				lastText = value;
				foreach(TextMesh textMesh in textMeshes)
				{
					if(textMesh) textMesh.text = value;
				}
			}
		}
	}
}
