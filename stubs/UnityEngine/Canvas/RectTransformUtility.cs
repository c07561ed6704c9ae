// Stand-in for the engine's RectTransformUtility (UnityEngine): screen points against RectTransforms of a
// screen-space canvas, where world units are screen pixels.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            if (rect == null)
            {
                return false;
            }
            Rect r = rect.rect;
            Vector3 local;
            if (!ScreenPointToLocal(rect, screenPoint, out local))
            {
                return false;
            }
            return local.x >= r.x && local.x < r.x + r.width && local.y >= r.y && local.y < r.y + r.height;
        }

        // The screen point's ray (straight into the screen) meets the rect's plane at this local point.
        internal static bool ScreenPointToLocal(RectTransform rect, Vector2 screenPoint, out Vector3 local)
        {
            rect.SyncChain();
            Vector3 origin = new Vector3(screenPoint.x, screenPoint.y, 0f);
            Vector3 normal = rect.rotation * new Vector3(0f, 0f, -1f);
            float facing = Vector3.Dot(Vector3.forward, normal);
            if (Mathf.Abs(facing) < 1e-6f)
            {
                local = Vector3.zero;
                return false;
            }
            float distance = Vector3.Dot(rect.position - origin, normal) / facing;
            local = rect.InverseTransformPoint(origin + Vector3.forward * distance);
            return true;
        }

        // The centre of the transform's rect in world space (screen pixels under a screen-space canvas); a
        // plain Transform's position.
        internal static Vector3 WorldCenter(Transform t)
        {
            RectTransform rt = t as RectTransform;
            if (rt == null)
            {
                return t.position;
            }
            Vector3[] corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            return (corners[0] + corners[2]) / 2f;
        }
    }
}
