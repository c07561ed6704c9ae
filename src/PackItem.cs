using System;

/// <summary>
/// One asset bundle of a pack: the bundle's slug, the asset to load from it and its display title.
/// </summary>
[Serializable]
public class PackItem
{
    public string slug;
    public string assetName;
    public string title;
}
