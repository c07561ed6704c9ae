using UnityEngine;

/// <summary>
/// Marker component; ControlsInterface switches its GameObject on for mobile mode.
/// </summary>
public class InputMobile : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
