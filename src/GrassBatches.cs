using UnityEngine;

/// <summary>
/// Grass batches placed on the ground. A style gives the grass textures, which are handed out
/// to the batches in turn; a style without grass textures leaves them cleared.
/// </summary>
public class GrassBatches : MonoBehaviour
{
    public Renderer[] batches;

    public void PlaceGrassBatches(Texture[] textures)
    {
        if (textures.Length == 0)
            return;

        for (int i = 0; i < batches.Length; i++)
        {
            batches[i].material.mainTexture = textures[i % textures.Length];
            batches[i].enabled = true;
        }
    }

    public void Clear()
    {
        foreach (Renderer batch in batches)
        {
            batch.enabled = false;
        }
    }
}
