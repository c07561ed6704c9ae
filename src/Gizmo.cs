/*
 * Base MonoBehaviour component with only an empty constructor; RotationGizmo and ScaleGizmo extend
 * it.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour
{
    public Gizmo()
    {
    }
}
