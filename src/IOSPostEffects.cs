using UnityEngine;

/// <summary>
/// Post effects for iOS, on the main camera: while UseIOSPostEffects is set the camera renders into
/// cameraRenderTexture, which IOSPostEffectsFinalBlit draws to the screen through cameraBlitMat's
/// final pass; otherwise the camera renders to the screen itself.
/// </summary>
[RequireComponent(typeof(Camera))]
public class IOSPostEffects : MonoBehaviour
{
    public bool UseIOSPostEffects;
    public RenderTexture cameraRenderTexture;
    public Material cameraBlitMat;

    private Camera thisCamera;

    void Awake()
    {
        thisCamera = GetComponent<Camera>();
    }

    void OnPreRender()
    {
        thisCamera.targetTexture = UseIOSPostEffects ? cameraRenderTexture : null;
    }
}
