using UnityEngine;

/// <summary>
/// Panel subclass with no members of its own.
/// </summary>
public class AssetMenu : Panel
{
}
