/*
 * Places this transform at a corner of the camera's visible area, which is centred on 0,0, and
 * adds indent. It does this in Awake and again each time the camera reports a size change. Without
 * a camera it is never moved.
 */
using UnityEngine;

namespace Assets.CommonB.UI
{
	/// <summary>
	/// Keeps this transform at a corner of its camera's visible area, centred on 0,0, plus indent.
	/// </summary>
	public class Anchor : MonoBehaviour
	{
		public enum EdgeHor { Left, Right }
		public enum EdgeVert { Top, Bottom }

		public FlexibleCamera flexibleCamera;
		public EdgeHor hor;
		public EdgeVert vert;
		public Vector2 indent;

		void Awake()
		{
			this.FindAndSetInNotNull(ref flexibleCamera);
			if(flexibleCamera)
			{
				flexibleCamera.OnChangeSize += UpdatePosition;
				UpdatePosition();
			}
		}

		void OnDestroy()
		{
			if(flexibleCamera)
			{
				flexibleCamera.OnChangeSize -= UpdatePosition;
			}
		}

		public void UpdatePosition()
		{
			if(!flexibleCamera) return;
			// For a 1365x768 area, Left and Top give x -682.5 and y 384, and an indent of 120,-120
			// moves that to -562.5, 264.
			float x = (hor == EdgeHor.Left ? -flexibleCamera.width : flexibleCamera.width) / 2f;
			float y = (vert == EdgeVert.Bottom ? -flexibleCamera.height : flexibleCamera.height) / 2f;
			transform.localPosition = new Vector3(x + indent.x, y + indent.y, transform.localPosition.z);
		}
	}
}
