/*
 * Drives Screen.orientation from the device's physical orientation, limited to landscape only,
 * portrait only, or either. Start records the current screen orientation first, then either
 * applies the rule once or starts a coroutine that reapplies it on every fixed-update step.
 * OnDisable puts back the orientation recorded at Start, so that value must be captured before
 * anything changes the screen.
 */
using UnityEngine;
using System.Collections;

namespace Assets.CommonB
{
	public class FixedOrientation : MonoBehaviour
	{
		public bool fixOrientationOnStart;
		public Orientation orientation;
		public enum Orientation { Landscape, Portrait, Both }

		ScreenOrientation savedScreenOrientation;
		
		void Start()
		{
			SaveOrientation();
			if(fixOrientationOnStart)
			{
				ApplyOrientation();
			}
			else
			{
				StartCoroutine(Spy());
			}
		}
		
		IEnumerator Spy()
		{
			while(true)
			{
				// Disabling the component does not stop this coroutine, so it skips while disabled.
				if(enabled) ApplyOrientation();
				// Reapplies once per fixed-update step rather than every rendered frame.
				yield return new WaitForFixedUpdate();
			}
		}
		
		void SaveOrientation()
		{
			savedScreenOrientation = Screen.orientation;
		}
		
		void RestoreOrientation()
		{
			Screen.orientation = savedScreenOrientation;
		}
		
		void ApplyOrientation()
		{
			DeviceOrientation deviceOrientation = Input.deviceOrientation;
            ScreenOrientation current = Screen.orientation;
			switch(orientation)
			{
			    case (Orientation.Landscape):
			    {
			        // When the device faces one landscape side, the screen uses that same side
			        // directly.
			        if (deviceOrientation == DeviceOrientation.LandscapeLeft)
			        {
			            Screen.orientation = ScreenOrientation.LandscapeLeft;
                        break;
                    }
                    if (deviceOrientation == DeviceOrientation.LandscapeRight)
                    {
                        Screen.orientation = ScreenOrientation.LandscapeRight;
                        break;
                    }

                    // For a flat, upright or unknown device, a screen that is already landscape is
                    // kept; any other screen is forced to LandscapeRight.
                    if (current != ScreenOrientation.LandscapeLeft &&
                        current != ScreenOrientation.LandscapeRight)
                    {
                        Screen.orientation = ScreenOrientation.LandscapeRight;
                        break;
                    }

			        break;
			    }
			    case (Orientation.Portrait):
			    {
			        if (deviceOrientation == DeviceOrientation.Portrait)
			        {
			            Screen.orientation = ScreenOrientation.Portrait;
			            break;
			        }
			        if (deviceOrientation == DeviceOrientation.PortraitUpsideDown)
			        {
			            Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			            break;
			        }

			        // Portrait uses the same fallback: a non-portrait screen is forced to
			        // Portrait, and a portrait one is left as it is.
			        if (current != ScreenOrientation.Portrait && current != ScreenOrientation.PortraitUpsideDown)
			        {
                        Screen.orientation = ScreenOrientation.Portrait;
                        break;
                    }

			        break;
			    }
			    // Both: follows the device through DeviceOrientationToScreenOrientation.
			    default:
			    {
			        Screen.orientation = DeviceOrientationToScreenOrientation(deviceOrientation);
			        break;
			    }
			}
		}
		
		/// <summary>
		/// Maps the four upright device poses to the matching screen orientation. FaceUp, FaceDown
		/// and Unknown return the current Screen.orientation, so assigning the result leaves the
		/// screen unchanged.
		/// </summary>
		ScreenOrientation DeviceOrientationToScreenOrientation(DeviceOrientation deviceOrientation)
		{
			switch(deviceOrientation)
			{
				case(DeviceOrientation.Portrait):
				    return ScreenOrientation.Portrait;
				case(DeviceOrientation.PortraitUpsideDown):
				    return ScreenOrientation.PortraitUpsideDown;
				case(DeviceOrientation.LandscapeLeft):
				    return ScreenOrientation.LandscapeLeft;
				case(DeviceOrientation.LandscapeRight):
				    return ScreenOrientation.LandscapeRight;
				default:
				    return Screen.orientation;
			}
		}
		
		void OnDisable()
		{
			RestoreOrientation();
		}
		
		void RevertScreenOrientation()
		{
			Screen.orientation = savedScreenOrientation;
		}
	}
}
