/*
 * Keeps an InputField disabled behind a child Button, so that scrolling past the field does not
 * start editing it. A click hides the button, then enables and focuses the field, and ending the
 * edit puts the button back and disables the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollableInputField : MonoBehaviour
{
    private InputField inputField;
    private Button activateInputButton;

    private void Awake()
    {
        inputField = GetComponent<InputField>();
        activateInputButton = GetComponentInChildren<Button>();

        // Starts in the covered state whatever the scene's saved state was.
        inputField.enabled = false;
        activateInputButton.gameObject.SetActive(true);

        activateInputButton.onClick.AddListener(() =>
        {
            activateInputButton.gameObject.SetActive(false);
            inputField.enabled = true;
            // Selecting only works after the field is enabled, so the order of these steps
            // matters.
            inputField.Select();
        });

        inputField.onEndEdit.AddListener(s =>
        {
            activateInputButton.gameObject.SetActive(true);
            inputField.enabled = false;
        });
    }
}
