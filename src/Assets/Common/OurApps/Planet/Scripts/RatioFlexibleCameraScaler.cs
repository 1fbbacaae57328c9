/*
 * Runs once at Awake. On physically short screens it shrinks the flexible camera's fixed size, and
 * when enabled on screens wider than normalRatio it moves the button anchor to the bottom-right
 * corner.
 */
using UnityEngine;
using Assets.CommonB.UI;

namespace Assets.Common.OurApps.Planet.Scripts {
    public class RatioFlexibleCameraScaler : MonoBehaviour {
        public FlexibleCamera flexibleCamera;
        public bool customAnchorOnIPhone;
        public Anchor buttonAnchor;
        public float normalRatio = 1.34f;

        void Awake() {
            DoScale();
        }

        float GetCurrentRatio() {
            return (float) Screen.width/Screen.height;
        }

        float CalcScale() {
            var dpi = Screen.dpi;
            var heightPixels = Screen.height;
            if (dpi > 0) {
                var heightInches = heightPixels/dpi;
                // A linear fit on screen height in inches that exceeds 1 below about 5.8 inches;
                // for example, 4 inches gives about 1.09.
                return (-0.05181f)*heightInches + 1.301554f;
            }
            return 1f;
        }

        void DoScale() {
            var ratio = GetCurrentRatio();
            var scale = CalcScale();
            // Dividing by the scale shrinks the fixed size, so 1.09 turns a fixed width of 1024
            // into about 935 after truncation.
            if (scale > 1) {
                var newscale = 1f/scale;
                flexibleCamera.fixedWidth = (int) (flexibleCamera.fixedWidth*newscale);
                flexibleCamera.fixedHeight = (int) (flexibleCamera.fixedHeight*newscale);
            }
            if (customAnchorOnIPhone && ratio > normalRatio) {
                // Each indent changes sign unless that axis already used the right or bottom edge,
                // and then both edges switch.
                buttonAnchor.indent.x = buttonAnchor.hor == Anchor.EdgeHor.Right ? buttonAnchor.indent.x : -buttonAnchor.indent.x;
                buttonAnchor.indent.y = buttonAnchor.vert == Anchor.EdgeVert.Bottom ? buttonAnchor.indent.y : -buttonAnchor.indent.y;
                buttonAnchor.vert = Anchor.EdgeVert.Bottom;
                buttonAnchor.hor = Anchor.EdgeHor.Right;
                buttonAnchor.UpdatePosition();
            }
        }
    }
}
