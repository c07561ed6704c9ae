/*
 * In LateUpdate, once Game.game exists, clamps the camera's local z between minus the touch
 * controller's zoomFarLimit and -3; with a limit of 80, -100 becomes -80 and -1 becomes -3.
 */
using UnityEngine;

public class MainCamera : TalnovoCamera
{
    public float volume = 1f;

    private void Update()
    {
    }

    private void LateUpdate()
    {
        if (Game.game != null)
        {
            var maxDist = Mathf.Clamp(transform.localPosition.z, -Game.game.controls.talnovoTouchController.cameraTouchController.zoomFarLimit, -3);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,
                maxDist);
        }
    }
}
