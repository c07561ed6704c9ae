namespace Talnovo.Web
{
    using System;
    using System.Collections;

    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Networking;
    using Talnovo.Constants;

    /// <summary>
    /// Methods and routines that allow for downloading Textures from remote locations.
    /// </summary>
    public class RemoteTextureLoader : MonoBehaviour
	{
        /// <summary>
        /// Find a remote texture at the specified url and load it onto the target's texture.
        /// </summary>
        public void LoadRemoteTexture(RawImage target, string url)
        {
            // A missing target is logged, while an empty url below returns silently.
            if (target == null)
            {
                Debug.LogError($"{nameof(RemoteTextureLoader)}: {nameof(target)} texture parameter is null; nothing to load the remote texture into. Procedure failed...");
                return;
            }

            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // The coroutine runs on Game.game, so it outlives this loader being disabled.
            Game.game.StartCoroutine(LoadTextureRoutine(target, url));
        }

        /// <summary>
        /// Load a texture from a remote location and attempt to set the target texture to it.
        /// </summary>
        IEnumerator LoadTextureRoutine(RawImage target, string url)
        {
            using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(url))
            {
                yield return www.SendWebRequest();
                yield return YieldInstructions.WAIT_FOR_END_OF_FRAME;

                // On failure the target keeps its previous texture.
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.LogError(www.error);
                    yield break;
                }

                try
                {
                    // The RawImage may have been destroyed during the download, so it is checked
                    // again. A handler that is not a DownloadHandlerTexture sets the texture to
                    // null.
                    if (target != null) 
                        target.texture = (www.downloadHandler as DownloadHandlerTexture)?.texture;
                }
                catch (Exception e)
                {
                    // Reading texture throws when the downloaded data is not a valid image.
                    Debug.LogError($"{nameof(RemoteTextureLoader)}: The texture loaded from the specified url seems to be invalid! Error message: {e}");
                }
            }
        }
    }
}
