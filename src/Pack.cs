using System;

/// <summary>
/// A pack of assets to build with, read from JSON; its style and blueprint are picked by slug
/// once its assets are loaded.
/// </summary>
[Serializable]
public class Pack
{
    public string slug;
    public string title;
    public PackItem[] assets;
    public string styleAssetSlug;
    public string blueprintAssetSlug;
}
