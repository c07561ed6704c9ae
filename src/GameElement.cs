/*
 * Serializable data records for a game element and its three icon sizes. Numbers start at -1 and
 * strings and the category list start empty, so unset fields are never null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameElement
{
    public GameElementIcon icon;
    public int ID = -1;
    public string title = string.Empty;
    public string description = string.Empty;
    public string slug = string.Empty;
    public string iconUrl = string.Empty;
    public List<string> category_slugs = new List<string>();
}

[Serializable]
public class GameElementIcon
{
    public string thumbnail = string.Empty;
    public string medium = string.Empty;
    public string large = string.Empty;
}
