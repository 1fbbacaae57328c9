/*
 * Holds the three caption strings that LocalizationMain copies into its text sets.
 */
using UnityEngine;

namespace Assets.Flora.Scripts.Localization
{
    public class LocalizationMainUnit : MonoBehaviour
    {
        public string fruits;
        public string plants;
        public string trees;

        public Transform _ourAppsPlanetPrefab;
    }
}
