/*
 * Serializable pairing of a renderer with a default and a highlighted material; the constructor
 * sets only the renderer.
 */
using UnityEngine;

[System.Serializable]
public class AssetRenderer 
{
    public Renderer renderer;
    public Material defaultMaterial;
    public Material highlightedMaterial;

    public AssetRenderer(Renderer renderer)
    {
        this.renderer = renderer;
    }
}
