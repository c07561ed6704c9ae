/*
 * Holds a numeric id and a UI Text whose displayed string SetLocalizedText replaces.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public int id;
    public Text text;

    public void SetLocalizedText(string text)
    {
        this.text.text = text;
    }
}
