/*
 * Holds the single text string that LocalizationLoader copies out.
 */
using UnityEngine;

namespace Assets.Flora.Scripts.Localization
{
    public class LocalizationLoaderUnit : MonoBehaviour
    {
        public string text;
    }
}
