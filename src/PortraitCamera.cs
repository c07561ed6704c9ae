using UnityEngine;
using UnityEngine.UI;

public class PortraitCamera : MonoBehaviour, INotifyable
{
    public Camera camera;
    public Transform facePosition;

    public PortraitCamera()
    {
    }

    public void Initialization(Game game)
    {
        DisplayHide(false);
    }

    public void DisplayHide(bool onOff)
    {
        camera.enabled = onOff;
    }

    /// <summary>
    /// Moves the person so its face lands on facePosition, keeping the body-to-face offset, then
    /// puts every descendant on the portrait layer.
    /// </summary>
    public void SetAsPortrait(Transform person, Transform face)
    {
        Vector3 difference = person.position - face.position;

        person.position = facePosition.position + difference;

        person.transform.eulerAngles = new Vector3(0, -20, 0);

        // GetComponentsInChildren includes the person itself, so the root is relayered too.
        foreach (Transform child in person.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = Controls.PortraitLayer;
        }

        // Subscribe to the canvas to adjust camera position in the case of a canvas resizde
        TalnovoCanvas.Register(this);
    }


    /// <summary>
    /// Update camera position / size when this gameobject's parent canvas gets resized.
    /// </summary>
    public void Notify()
    {
        Rect rect = TalnovoCanvas.Instance.Rect.rect;

        float xOffset = 15f;

        const float height = 100;
        const float width = 100;

        float x = xOffset / rect.width;
        // Viewport values are normalised: a 100x100 pixel square 15 px from the left, its bottom
        // edge 180 px below the top. On a 1000x800 canvas: 0.015, 0.775, 0.1, 0.125.
        float y = (rect.height + -180f) / rect.height;
        float w = width / rect.width;
        float h = height / rect.height;

        camera.rect = new Rect(x, y, w, h);
    }
}
