/*
 * Holds one language's text asset and the audio clips that LocalizationLanguage distributes to
 * buttons.
 */
using UnityEngine;

namespace Assets.Flora.Scripts.Localization
{
    public class LocalizationUnit : MonoBehaviour
    {
        public TextAsset localizationTextAsset;
        public AudioClip[] audioClips;
    }
}
