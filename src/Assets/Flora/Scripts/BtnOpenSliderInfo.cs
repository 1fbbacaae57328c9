using UnityEngine;

namespace Assets.Flora.Scripts
{
    /// <summary>
    /// A plant's info button. LocalizationLanguage gives it the narration clips of the current
    /// language, the name first.
    /// </summary>
    public class BtnOpenSliderInfo : MonoBehaviour
    {
        public AudioClip[] sound;
    }
}
