// Stand-in for the engine's Canvas (UnityEngine): a root canvas is screen space: its RectTransform covers
// the screen (Screen.width x Screen.height) unscaled (no CanvasScaler scales it here); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        static readonly List<Canvas> enabledCanvases = new List<Canvas>();
        static bool driving;

        public float scaleFactor
        {
            get { return 1f; }
        }

        // The engine lays out its canvases here; the stand-in's only layout is the root canvases' rect.
        public static void ForceUpdateCanvases()
        {
            DriveRootCanvases();
        }

        // A canvas with no canvas above it.
        internal bool isRootCanvas
        {
            get
            {
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    if (t.GetComponent<Canvas>() != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal static void DriveRootCanvases()
        {
            if (driving)
            {
                return;
            }
            driving = true;
            try
            {
                foreach (Canvas canvas in enabledCanvases.ToArray())
                {
                    if (canvas != null && canvas.isRootCanvas && canvas.transform is RectTransform rt)
                    {
                        rt.DriveAsRootCanvas();
                    }
                }
            }
            finally
            {
                driving = false;
            }
        }

        void OnEnable()
        {
            enabledCanvases.Add(this);
            DriveRootCanvases();
        }

        void OnDisable()
        {
            enabledCanvases.Remove(this);
        }
    }
}
