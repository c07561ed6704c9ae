using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts of the interface by id, one per language; each LocalizedText names its text by id.
/// </summary>
public class LocalizedStrings : MonoBehaviour
{
    [System.Serializable]
    public class LocalizedString
    {
        public int id;
        public SystemLanguage language;
        public string text;
    }

    public List<LocalizedString> localizedStrings = new List<LocalizedString>();

    /// <summary>
    /// A language without a text for the id gets the English one, an id without any text an empty
    /// string.
    /// </summary>
    public string GetLocalizedString(int id, SystemLanguage language)
    {
        string englishText = string.Empty;

        foreach (LocalizedString localizedString in localizedStrings)
        {
            if (localizedString.id != id)
                continue;

            if (localizedString.language == language)
                return localizedString.text;

            if (localizedString.language == SystemLanguage.English)
                englishText = localizedString.text;
        }

        return englishText;
    }
}
