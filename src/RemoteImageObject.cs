/*
 * Downloads an image from a URL into a UI Image. LoadImage cancels any earlier download and starts
 * a new one on the game, and OnDestroy stops it. The routine waits for the static Game.game to
 * exist, fetches the texture, wraps it in a sprite and assigns it. It then sets imageLoaded and
 * calls the optional callback, whether or not loading succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RemoteImageObject : MonoBehaviour
{
    Game game;
    public delegate void Callback();

    public Image image; // Some image, or texture to apply the downloaded one onto

    [HideInInspector]
    public bool imageLoaded = false;

    IEnumerator loadImageRoutine;

    /// <summary>
    /// Must be called before LoadImage, which starts and stops the routine on game.
    /// </summary>
    public void Initialization(Game game)
    {
        this.game = game;
    }

    public void LoadImage(string url, Callback callback = null)
    {
        // Only one download per object runs at a time; a new call stops the earlier one.
        if (loadImageRoutine != null) game.StopCoroutine(loadImageRoutine);
        loadImageRoutine = LoadImageRoutine(url, callback);
        game.StartCoroutine(loadImageRoutine);
    }

    public void OnDisable()
    {
    }

    public void OnDestroy()
    {
        // The game check covers an object that was never initialized, and a Game that Unity has
        // already destroyed, which compares as false.
        if (loadImageRoutine != null && game) game.StopCoroutine(loadImageRoutine);
    }

    IEnumerator LoadImageRoutine(string url, Callback callback)
    {
        while (Game.game == null)
        {
            yield return null;
        }

        var www = UnityEngine.Networking.UnityWebRequestTexture.GetTexture(url);
        yield return www.SendWebRequest();

        try
        {
            Texture2D texture = UnityEngine.Networking.DownloadHandlerTexture.GetContent(www);
            // The sprite covers the whole texture, pivots at the bottom centre and uses 1 pixel
            // per unit, so a 256 by 128 texture spans 256 by 128 world units.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, 0), 1);

            if (image != null && sprite != null)
            {
                image.sprite = sprite;
            }
        }
        catch
        {
            // An exception while reading the texture or building the sprite clears the image.
            image.sprite = null;
            Debug.Log("Couldn't load image correctly.");
        }

        // Set after a failed load too, so it means finished, not succeeded.
        imageLoaded = true;

        if (callback != null) callback();
    }
}
