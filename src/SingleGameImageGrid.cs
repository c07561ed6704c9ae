/*
 * Component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleGameImageGrid : MonoBehaviour
{
    // eof
}
