/*
 * Turns on the Image on its own object at Start, so an Image component must be present.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomeScreenButton : MonoBehaviour
{
    void Start()
    {
        GetComponent<Image>().enabled = true;
    }

    public void Pressed()
    {
    }
}
