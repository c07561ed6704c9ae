// Stand-in for TouchScript's UILayer: the touch layer of the UI canvases.
using UnityEngine;

namespace TouchScript.Layers
{
    public class UILayer : MonoBehaviour
    {
    }
}
