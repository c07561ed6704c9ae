/*
 * Declares a MonoBehaviour component with only an empty public constructor.
 */
using UnityEngine;

public class BlueprintGesture : MonoBehaviour
{
    public BlueprintGesture()
    {
    }
}
