// Stand-in for the engine's CanvasScaler (UnityEngine.UI): it sits on a canvas and holds nothing the scripts
// read; the canvas keeps a scale factor of 1.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : MonoBehaviour
    {
    }
}
