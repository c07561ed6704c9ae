using UnityEngine;

namespace Talnovo.Utility
{
    /// <summary>
    /// Small helpers shared by the game's scripts.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// True when the point lies in front of the active camera and inside the screen.
        /// </summary>
        public static bool IsPointSeenByCamera(Vector3 point)
        {
            Camera camera = Game.game.controls.cameras.activeCamera;
            if (camera == null)
            {
                return false;
            }

            Vector3 screenPoint = camera.WorldToScreenPoint(point);
            return screenPoint.z > 0 &&
                   screenPoint.x >= 0 && screenPoint.x <= Screen.width &&
                   screenPoint.y >= 0 && screenPoint.y <= Screen.height;
        }
    }
}
