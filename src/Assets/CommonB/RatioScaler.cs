/*
 * Shrinks the object once in Awake when the screen is wider than normalRatio, leaving z unchanged.
 */
using UnityEngine;

namespace Assets.CommonB
{
	public class RatioScaler : MonoBehaviour
	{
		public float normalRatio = 1.34f;

		void Awake()
		{
			DoScale();
		}

		float GetCurrentRatio()
		{
			return (float) Screen.width / Screen.height;
		}

		void DoScale()
		{
			float ratio = GetCurrentRatio();
			float scale;
			if(ratio > normalRatio)
			{
				// For example, 1920x1080 gives a ratio of 1.778 and a scale of 1.34/1.778 ≈ 0.754.
				scale = (normalRatio / ratio);
			}
			else
			{
				scale = 1f;
			}

			Vector3 scaleXYZ = transform.localScale;
            Vector3 newXYZ = scaleXYZ * scale;
            newXYZ.z = scaleXYZ.z;
			transform.localScale = newXYZ;
		}
	}
}
