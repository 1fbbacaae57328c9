/*
 * Holds one language's sprites, key-value text asset and store bundle IDs for OurAppsLocalization
 * to apply.
 */
using UnityEngine;

public class OurAppsLocalizationUnit : MonoBehaviour {
    public TextAsset langText;
    public Sprite mainText;
    public Sprite labelFree;
    public Sprite btnInstallPressed;
    public Sprite btnInstallUnpressed;
    public string androidBundleId;
    public string iosBundleId;
    public string samsungBundleId;
}
