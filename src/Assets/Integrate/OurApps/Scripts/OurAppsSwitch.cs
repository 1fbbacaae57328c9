/*
 * Toggles a content panel between a hidden and a shown local position with a 0.2 second linear
 * slide. Requests made while a slide runs are ignored, and hidden stays unchanged.
 */
using UnityEngine;
using System.Collections;
using Assets.CommonB;

namespace Assets.Integrate.OurApps.Scripts {
    public class OurAppsSwitch : MonoBehaviour {
        Vector2 positionShow = new Vector2(0, -170);
        Vector2 positionHide = new Vector2(0, 170);
        public Transform content;
        bool hidden;
        bool inTransition;

        void Awake() {
            content.localPosition = positionHide;
            hidden = true;
            inTransition = false;
        }

        void Switch() {
            if (hidden) {
                Show();
            }
            else {
                Hide();
            }
        }
        
        void Hide() {
            if (inTransition) return;
            MoveTo(positionHide);
            // The hidden flag is set only after MoveTo, and it is skipped along with the move when
            // a slide is already running.
            hidden = true;
        }

        void Show() {
            if (inTransition) return;
            MoveTo(positionShow);
            hidden = false;
        }

        void MoveTo(Vector3 position) {
            StartCoroutine(MoveToCoroutine(content, position));
        }

        IEnumerator MoveToCoroutine(Transform t, Vector3 to) {
            inTransition = true;
            float time = 0.2f;
            float elapsed = 0;
            Vector3 moveFrom = t.localPosition;

            var diffMove = to - moveFrom;

            while (elapsed < time) {
                elapsed += Time.deltaTime;
                // Clamping makes the last frame land exactly on the target. For example, at 0.1 s
                // into a show from hidden, the content sits halfway at (0, 0).
                if (elapsed > time) elapsed = time;
                var scale = elapsed/time;
                t.localPosition = moveFrom + diffMove*scale;
                yield return null;
            }
            inTransition = false;
        }
    }
}
