using UnityEngine;

/// <summary>
/// Holder of the scene's effect objects; Scene keeps a reference to it and calls nothing on it.
/// </summary>
public class Effects : MonoBehaviour
{
}
