/*
 * Declares a MonoBehaviour component with only an empty public constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlueprintProgress : MonoBehaviour
{
    public BlueprintProgress()
    {
    }
}
