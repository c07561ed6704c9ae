/*
 * Sets, shows and hides a UI message; each method returns this so calls can be chained, and hiding
 * also clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormMessage : MonoBehaviour {


    public Text message;

    public FormMessage SetMessage(string message) {
        this.message.text = message;
        return this;
    }

    public FormMessage ShowFormMessage() {
        gameObject.SetActive(true);
        return this;
    }

    public FormMessage HideMessage() {
        message.text = string.Empty;
        gameObject.SetActive(false);
        return this;
    }
}
