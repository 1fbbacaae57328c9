/*
 * Applies a localization unit to an OurAppPlanet panel. It swaps four sprites, copies the store
 * bundle IDs, and fills the alert and label strings from the unit's key-value text, turning
 * literal \n sequences into line breaks.
 */
using UnityEngine;
using Assets.CommonB;
using Debug = UnityEngine.Debug;

public class OurAppsLocalization : LocalizationBase<OurAppsLocalizationUnit> {
    public OurAppPlanet ourAppPlanet;
    public SpriteRenderer mainText;
    public SpriteRenderer labelFree;
    public SpriteRenderer btnInstallPress;
    public SpriteRenderer btnInstallUnpress;

    void Awake() {
        // Only when no panel is assigned does it search for one and bind the sprite renderers by
        // fixed child paths under it.
        if (!ourAppPlanet) {
            this.FindAndSetInNotNull(ref ourAppPlanet);
            if (ourAppPlanet) {
                var ourAppPlanetTransform = ourAppPlanet.transform;
                mainText = ourAppPlanetTransform.FindChild("Content/Panel/Content/text").GetComponent<SpriteRenderer>();
                labelFree = ourAppPlanetTransform.FindChild("Content/Panel/Content/Label Free/btn_free").GetComponent<SpriteRenderer>();
                btnInstallPress = ourAppPlanetTransform.FindChild("Content/Panel/Content/Button Install/btn_install_pressed").GetComponent<SpriteRenderer>();
                btnInstallUnpress = ourAppPlanetTransform.FindChild("Content/Panel/Content/Button Install/btn_install").GetComponent<SpriteRenderer>();
            }
        }
    }

    public override void Execute(OurAppsLocalizationUnit unit) {
        mainText.sprite = unit.mainText;
        labelFree.sprite = unit.labelFree;
        btnInstallPress.sprite = unit.btnInstallPressed;
        btnInstallUnpress.sprite = unit.btnInstallUnpressed;

        // OurAppPlanet builds its URL and sets its label text only in its own Awake, so IDs and
        // labels written after that do not reach them. Alert strings are read at install time.
        ourAppPlanet.androidBundleID = unit.androidBundleId;
        ourAppPlanet.iosBundleID = unit.iosBundleId;
        ourAppPlanet.samsungBundleID = unit.samsungBundleId;

        var kvReader = new KeyValueReader();
        kvReader.Parse(unit.langText.text);
        ourAppPlanet.alertMessage = NL(kvReader["message"]);
        ourAppPlanet.alertTitle = NL(kvReader["title"]);
        ourAppPlanet.alertOk = NL(kvReader["ok"]);
        ourAppPlanet.alertCancel = NL(kvReader["cancel"]);
        ourAppPlanet.strToParents = NL(kvReader["to_parents"]);
        ourAppPlanet.strPressMe = NL(kvReader["press_me"]);
    }

    string NL(string str) {
        // Replaces the two-character sequence backslash-n, as stored in the text asset, with a
        // newline.
        return str.Replace(@"\n", "\n");
    }
}
