/*
 * Serializable container holding an array of element strings.
 */
using UnityEngine;

[System.Serializable]
public class CollectionGameElements
{
	public string[] elements;
}
