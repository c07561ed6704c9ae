// Stand-in for Realistic Car Controller v3's RCC_UIController: one on-screen car button and whether it
// is held.
using UnityEngine;

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;

    internal float input
    {
        get { return pressing ? 1f : 0f; }
    }
}
