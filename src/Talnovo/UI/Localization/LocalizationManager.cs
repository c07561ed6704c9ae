using System.Collections.Generic;
using UnityEngine;

namespace Talnovo.UI.Localization
{
    /// <summary>
    /// Persistent manager holding the texts of one language, read from Resources/Localization/LANGUAGE
    /// (LocalizationData JSON, LANGUAGE being the SystemLanguage name, e.g. English). The language is
    /// the one stored under the "LocalizedLanguage" preference, else the system language; English is
    /// used when that language has no file.
    /// </summary>
    public class LocalizationManager : MonoBehaviour
    {
        public static LocalizationManager instance;

        private const string LOCALIZATION_FOLDER = "Localization/";
        private const SystemLanguage FALLBACK_LANGUAGE = SystemLanguage.English;

        private readonly Dictionary<string, string> localizedTexts = new Dictionary<string, string>();

        public void Initialization()
        {
            // Only the first manager stays; it lives on across scene loads.
            if (instance != null) return;

            DontDestroyOnLoad(gameObject);
            instance = this;

            LoadLocalizedTexts(GetPreferredLanguage());
        }

        /// <summary>
        /// Keys without a text, such as asset names and plain titles, are returned unchanged.
        /// </summary>
        public string GetLocalizedValue(string key)
        {
            if (key != null && localizedTexts.TryGetValue(key, out string value))
            {
                return value;
            }

            return key;
        }

        private SystemLanguage GetPreferredLanguage()
        {
            SystemLanguage preferredLanguage = Application.systemLanguage;

            // Read the same way as Gui reads it; a value that fails to parse is only logged.
            if (PlayerPrefs.HasKey("LocalizedLanguage"))
            {
                try
                {
                    preferredLanguage = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), PlayerPrefs.GetString("LocalizedLanguage").Trim('"'));
                }
                catch
                {
                    Debug.LogWarning("Couldn't resolve localized language, using system language.");
                }
            }

            return preferredLanguage;
        }

        private void LoadLocalizedTexts(SystemLanguage preferredLanguage)
        {
            SystemLanguage language = preferredLanguage;
            TextAsset file = Resources.Load<TextAsset>(LOCALIZATION_FOLDER + language);
            if (file == null && language != FALLBACK_LANGUAGE)
            {
                language = FALLBACK_LANGUAGE;
                file = Resources.Load<TextAsset>(LOCALIZATION_FOLDER + language);
            }

            localizedTexts.Clear();
            if (file == null)
            {
                Debug.LogWarning("No localized texts found for " + preferredLanguage + ".");
                return;
            }

            LocalizationData data = JsonUtility.FromJson<LocalizationData>(file.text);
            if (data?.items == null) return;

            foreach (LocalizationItem item in data.items)
            {
                localizedTexts[item.key] = item.value;
            }
        }
    }
}
