/*
 * Fills a resolution dropdown from the display's supported resolutions and applies the chosen one
 * while keeping the current fullscreen mode; it can also clear Unity's asset cache. Awake maps
 * each option's text to its resolution, so SetResolution can look the selected option's text back
 * up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreen : MonoBehaviour {

    public Dropdown resolutionsDropdown;
    private Dictionary<string, Resolution> resolutions = new Dictionary<string, Resolution>();

    private void Awake()
    {
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
        foreach (Resolution res in Screen.resolutions)
        {
            string name = res.ToString();
            // Dictionary.Add throws if two supported resolutions print the same text.
            resolutions.Add(name, new Resolution() { width = res.width, height = res.height });
            options.Add(new Dropdown.OptionData(name));
        }
        options.Add(new Dropdown.OptionData(Screen.width + " x " + Screen.height));
        // Reversing puts the current-size entry first and lists the supported resolutions in the
        // opposite of Screen.resolutions order.
        options.Reverse();
        resolutionsDropdown.AddOptions(options);
    }

    public void SetResolution()
    {
        // The first option, the current size, is no resolution of the list and changes nothing.
        Resolution resolution;
        if (resolutions.TryGetValue(resolutionsDropdown.options[resolutionsDropdown.value].text, out resolution))
        {
            Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        }
    }

    public void ClearCache()
    {
        Caching.ClearCache();
    }
}
