using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Panel subclass with no members of its own.
/// </summary>
public class AssetMenu : Panel
{
}
