/*
 * Sets the scene skybox from a material array, chosen by the selected option of a Dropdown on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyboxChanger : MonoBehaviour {

    public Material[] Skyboxes;

    private Dropdown _dropdown;
    public void Awake() {
        _dropdown = GetComponent<Dropdown>();
    }

    public SkyboxChanger()
    {
    }

    public void ChangeSkybox() {
        // Dropdown value 2 picks Skyboxes[2].
        RenderSettings.skybox = Skyboxes [_dropdown.value];
    }
}
