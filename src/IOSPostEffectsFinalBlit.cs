/*
 * Each frame before the camera renders, draws the IOSPostEffects camera render texture to the
 * screen with pass 3 of its blit material, but only while that component's UseIOSPostEffects flag
 * is set.
 */
using UnityEngine;

public class IOSPostEffectsFinalBlit : MonoBehaviour
{
    IOSPostEffects iOSPostEffects;

    void Start()
    {
        Camera thisCamera = Camera.main;

        if (thisCamera)
        {
            iOSPostEffects = thisCamera.GetComponent<IOSPostEffects>();
        }
        else
        {
            // Fallback when no camera is tagged main, looked up by object name.
            iOSPostEffects = GameObject.Find("Main Camera").GetComponent<IOSPostEffects>();
        }
    }

    void OnPreRender()
    {
        if (iOSPostEffects.UseIOSPostEffects)
        {
            Graphics.Blit(iOSPostEffects.cameraRenderTexture, null, iOSPostEffects.cameraBlitMat, 3); // three because final blit pass
        }
    }
}
