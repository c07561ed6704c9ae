/*
 * Serializable pairing of a material with a color, editable in the inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class FractionColor
{
	public Material material;
	public Color color;
}
