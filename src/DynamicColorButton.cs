/*
 * Component that only holds a reference to a Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicColorButton : MonoBehaviour
{
    public Button button;
}
