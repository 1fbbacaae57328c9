/*
 * Picks the URL of the entry whose platform list contains the running platform and opens it on
 * request; when no entry matches, its GameObject is deactivated.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Integrate.OurApps.Scripts {
    public class OurApps : MonoBehaviour {

        [System.Serializable]
        public class UrlApp {
            public string url;
            public List<RuntimePlatform> platforms = new List<RuntimePlatform>();
        }
	
        private string url;

        public List<UrlApp> platforms = new List<UrlApp>();

        void Awake() {
            var platform = Application.platform;
            // The loop has no break, so when several entries match, the last one wins.
            foreach (var p in platforms) {
                if (p.platforms.Contains(platform)) {
                    url = p.url;
                }
            }
            if (String.IsNullOrEmpty(url)) {
                gameObject.SetActive(false);
            }
        }

        public void OpenUrl() {
            Application.OpenURL(url);
        }

    }
}
