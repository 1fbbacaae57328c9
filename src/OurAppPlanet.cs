/*
 * Store-link panel that resolves a store URL at Awake and deactivates itself when there is none.
 * It shows its content after a press held for pressTime seconds and opens the URL on install,
 * either directly or, on iPhone, through a native alert. Show and Hide toggle the content and
 * register or remove the Escape-key handler, and each reports an EventType to OnEvent subscribers.
 */
using System;
using Assets.AlertView;
using Assets.CommonB;
using Assets.CommonB.UI;
using UnityEngine;
using System.Collections;

public class OurAppPlanet : MonoBehaviour {

    public enum EventType {
        Show,
        OpenMarket,
        Back
    }

    public delegate void VoidEvent(EventType eventType);

    public event VoidEvent OnEvent;

    public string androidBundleID;
    public string iosBundleID;
    public string samsungBundleID;
    public bool forSamsung;
    public string customLink;
    public GameObject content;
    private string url;

    public TextMesh tmToParents;
    public TextMesh tmPressMe;
    public TextMeshSet tmCounter;

    public string alertTitle = "Внимание";
    public string alertMessage = "Вы собираетесь перейти на страницу приложения Sunny Labs Планета в Appstore. Для перехода Вам должно быть более 13 лет. Вам больше 13 лет?";
    public string alertOk = "Да";
    public string alertCancel = "Нет";

    public string strToParents = "Родителям";
    public string strPressMe = "Нажмите и\nудерживайте";

    public int pressTime = 3;

    void Awake() {
        // Hiding first also raises a Back event and drops any update handler before the URL check
        // can deactivate the object.
        Hide();
        url = GetUrl();
        if (String.IsNullOrEmpty(url)) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        tmToParents.text = strToParents;
        tmPressMe.text = strPressMe;
        tmCounter.gameObject.SetActive(false);
    }

    string GetUrl() {
        if (!String.IsNullOrEmpty(customLink)) return customLink;
        var platform = Application.platform;
        if (Application.isEditor) {
            platform = RuntimePlatform.Android;
        }
        string urlpattern;
        string bundleID;
        switch (platform) {
            case RuntimePlatform.Android:
                if (forSamsung) {
                    urlpattern = "samsungapps://ProductDetail/{0}";
                    bundleID = samsungBundleID;
                }
                else {
                    urlpattern = "market://details?id={0}";
                    bundleID = androidBundleID;
                }
                break;
            case RuntimePlatform.IPhonePlayer:
                urlpattern = "http://itunes.apple.com/app/{0}";
                bundleID = iosBundleID;
                break;
            default:
                urlpattern = null;
                bundleID = null;
                break;
        }
        // A missing pattern or bundle ID returns null, which Awake treats as no URL.
        if (!string.IsNullOrEmpty(urlpattern) && !string.IsNullOrEmpty(bundleID)) {
            return string.Format(urlpattern, bundleID);
        }
        return null;
    }

	void TrySendEvent(EventType eventType) {
	    if (OnEvent!=null) {
	        OnEvent(eventType);
        }
	}

    public void Show() {
	    TrySendEvent(EventType.Show);
        content.SetActive(true);
		BEvents.AddHandler(this, HandleUpdate, true);
    }

    public void Hide() {
        TrySendEvent(EventType.Back);
        content.SetActive(false);
		BEvents.RemoveHandler(this, HandleUpdate);
    }

	bool HandleUpdate() {
		// Escape only hides while the content is showing.
		if (Input.GetKeyDown(KeyCode.Escape) && content.activeSelf)
			Hide();
		return true;
	}

    public void OnPress(bool pressed) {
        if (pressed) {
            StartCoroutine(PressCoroutine());
        }
        else {
            tmCounter.gameObject.SetActive(false);
            // Stops every coroutine on this component, which cancels a running countdown.
            StopAllCoroutines();
        }
    }

    IEnumerator PressCoroutine() {
        tmCounter.gameObject.SetActive(true);
        var timeleft = (float) pressTime;
        // Real time since startup keeps the countdown independent of Time.timeScale.
        var endTime = pressTime + Time.realtimeSinceStartup;
        while (true) {
            timeleft =  endTime - Time.realtimeSinceStartup;
            if (timeleft <= 0) {
                break;
            }
            // Rounding up shows 3 while 2.3 seconds remain and reaches 1 in the final second.
            tmCounter.text = Mathf.CeilToInt(timeleft).ToString();
            yield return null;
        }
        tmCounter.gameObject.SetActive(false);
        Show();
    }

    public void TryShowInstall() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            // On iPhone only the native alert is shown here; Install is not called on this path.
            SendExternMessage.ShowAlert(alertTitle, alertMessage, alertOk, alertCancel);
        }
        else {
            Install();
        }
    }

    public void Install() {
        FlurryAnalytics.Instance().LogEvent("activation");
		Application.OpenURL(url);
        TrySendEvent(EventType.OpenMarket);
    }
}
