/*
 * Scales its own transform uniformly so a design of width by height units fits inside the flexible
 * camera's current size. It recomputes whenever the camera reports a size change, then raises
 * OnChangeScale.
 */
using System;
using UnityEngine;
using Assets.CommonB;
using Assets.CommonB.UI;

namespace Assets.Common.OurApps.Planet.Scripts {
    public class DefinedCameraSize : MonoBehaviour {
        public FlexibleCamera flexibleCamera;

        public int width = 1024;
        public int height = 768;

        void Awake() {
            this.FindAndSetInNotNull(ref flexibleCamera);
            if (flexibleCamera) {
                flexibleCamera.OnChangeSize += UpdateSize;
                UpdateSize();
            }
        }

        void OnDestroy() {
            if (flexibleCamera) {
                flexibleCamera.OnChangeSize -= UpdateSize;
            }
        }

        public void UpdateSize() {
            if (!flexibleCamera) return;
            // The smaller ratio wins so both axes fit: a 2048x1024 camera over 1024x768 gives 2
            // and 1.33, so the scale is 1.33.
            var xSize = (float) flexibleCamera.width/width;
            var ySize = (float) flexibleCamera.height/height;
            var minSize = Mathf.Min(xSize, ySize);
            transform.localScale = minSize*Vector3.one;
            if (OnChangeScale != null) {
                OnChangeScale();
            }
        }
        public event Action OnChangeScale;
    }
}
