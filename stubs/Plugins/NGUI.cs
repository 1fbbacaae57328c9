// Stand-in for NGUI's UILabel and its global Localization, not NGUI itself: they hold what the
// scripts set on them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class Localization : MonoBehaviour
{
    public TextAsset[] languages;
}
