using UnityEngine;

namespace Assets.Flora.Scripts
{
    /// <summary>
    /// The loading screen. LocalizationLoader sets its caption.
    /// </summary>
    public class PreloaderExtract : MonoBehaviour
    {
        public string lblText;
    }
}
