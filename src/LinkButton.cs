/*
 * Holds a Button and a Text reference and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkButton : MonoBehaviour
{
    public Button button;
    public Text text;
}
