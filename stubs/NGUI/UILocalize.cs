// Stands in for NGUI's UILocalize: shows the localized text of its key on the label of its object.
using UnityEngine;

public class UILocalize : MonoBehaviour {
    public string key;

    private bool mStarted;
    private string mLanguage;

    private void Start() {
        mStarted = true;
        Localize();
    }

    // A label hidden while the language changed catches up when it shows again.
    private void OnEnable() {
        if (mStarted && mLanguage != Localization.instance.currentLanguage) {
            Localize();
        }
    }

    private void OnLocalize() {
        Localize();
    }

    public void Localize() {
        Localization loc = Localization.instance;
        GetComponent<UILabel>().text = loc.Get(key);
        mLanguage = loc.currentLanguage;
    }
}
