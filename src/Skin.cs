/*
 * Serializable pairing of a texture with a tint color.
 */
using UnityEngine;
using System;

[Serializable]
public class Skin
{
	public Texture texture;
	public Color color;
}
