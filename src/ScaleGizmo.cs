/*
 * Gizmo subclass that adds nothing beyond an empty public constructor.
 */
using UnityEngine;

public class ScaleGizmo : Gizmo
{
    public ScaleGizmo()
    {
    }
}
