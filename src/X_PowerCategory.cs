/*
 * A serializable title and slug pair, both defaulting to placeholder text.
 */
using UnityEngine;
using UnityEngine.Purchasing;


[System.Serializable]
public class X_PowerCategory{
	public string title = "Title";
	public string slug = "Slug";
}
