/*
 * Asset whose update tumbles it 5 degrees per axis each frame while rotating is set, and changes
 * its scale sinusoidally while pulsating is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_Pinetree : X_Asset
{
    bool rotating;
    bool pulsating;

    protected override void InitializationChild()
    {

    }

    protected override void UpdateChild()
    {
        if (rotating)
        {
            transform.Rotate(5, 5, 5);
        }

        if (pulsating)
        {
            // Adds sin(5t)/30 to every axis each frame, so scale changes by at most about 0.033
            // per frame.
            transform.localScale += new Vector3(Mathf.Sin(Time.time * 5) / 30, Mathf.Sin(Time.time * 5) / 30, Mathf.Sin(Time.time * 5) / 30);
        }
    }
}
