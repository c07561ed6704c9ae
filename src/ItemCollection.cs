/*
 * Serializable container holding a list of item strings, empty by default.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemCollection
{
    public List<string> items = new List<string>();
}
