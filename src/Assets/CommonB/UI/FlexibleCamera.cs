using System;
using UnityEngine;

namespace Assets.CommonB.UI
{
	/// <summary>
	/// Keeps a design of fixedWidth by fixedHeight visible on any screen: the visible size is the
	/// fixed size widened on one axis to the screen's aspect.
	/// </summary>
	public class FlexibleCamera : MonoBehaviour
	{
		public int fixedWidth = 1024;
		public int fixedHeight = 768;

		int lastWidth, lastHeight;

		public event Action OnChangeSize;

		float ScreenRatio
		{
			get { return (float) Screen.width / Screen.height; }
		}

		/// <summary>
		/// A 1024x768 design on a 16:9 screen gives 1365.
		/// </summary>
		public int width
		{
			get { return ScreenRatio > (float) fixedWidth / fixedHeight ? (int) (fixedHeight * ScreenRatio) : fixedWidth; }
		}

		public int height
		{
			get { return ScreenRatio < (float) fixedWidth / fixedHeight ? (int) (fixedWidth / ScreenRatio) : fixedHeight; }
		}

		void Awake()
		{
			lastWidth = width;
			lastHeight = height;
		}

		void Update()
		{
			if(width != lastWidth || height != lastHeight)
			{
				lastWidth = width;
				lastHeight = height;
				if(OnChangeSize != null) OnChangeSize();
			}
		}
	}
}
