// Stands in for NGUI's Localization: "key = value" texts read from Resources/<Language>.txt beside the assembly.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localization : MonoBehaviour {
    private const string PrefsKey = "Language";

    private static Localization mInstance;

    private string mLanguage;
    private Dictionary<string, string> mTexts = new Dictionary<string, string>();

    // The scene's Localization, or a new one kept across scene loads.
    public static Localization instance {
        get {
            if (mInstance == null) {
                mInstance = FindObjectOfType(typeof(Localization)) as Localization;
                if (mInstance == null) {
                    GameObject go = new GameObject("_Localization");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<Localization>();
                }
            }
            return mInstance;
        }
    }

    public string currentLanguage {
        get {
            EnsureLoaded();
            return mLanguage;
        }
        set {
            if (!Load(value)) {
                return;
            }
            mLanguage = value;
            PlayerPrefs.SetString(PrefsKey, value);
            foreach (GameObject root in Host.Roots) {
                root.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public string Get(string key) {
        EnsureLoaded();
        string value;
        return mTexts.TryGetValue(key, out value) ? value : key;
    }

    private void EnsureLoaded() {
        if (mLanguage == null) {
            mLanguage = PlayerPrefs.GetString(PrefsKey, "English");
            Load(mLanguage);
        }
    }

    // An unknown language keeps the texts already loaded.
    private bool Load(string language) {
        // Reads a plain file from a Resources folder beside the assembly, where NGUI loads the
        // language as a TextAsset through Resources.Load.
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", language + ".txt");
        if (!File.Exists(path)) {
            Debug.Log("Localization: no texts for language '" + language + "' at " + path);
            return false;
        }
        Dictionary<string, string> texts = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(path)) {
            int eq = line.IndexOf('=');
            if (eq > 0) {
                texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
        mTexts = texts;
        return true;
    }
}
