/*
 * Downloads a texture from a URL and shows it on this object's RawImage. Load stops any earlier
 * download coroutine of this component before starting a new one on the shared Game instance, so
 * an earlier request cannot overwrite a later one. Both the coroutine and the web request are
 * registered with Game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class RemoteSprite : MonoBehaviour
{
	RawImage image;
	IEnumerator loadTextureRoutine;
	public void Load(string url)
	{
		image = GetComponent<RawImage>();
		if(loadTextureRoutine != null)
		{
			Game.game.StopCoroutine(loadTextureRoutine);
		}
		loadTextureRoutine = null;
		loadTextureRoutine = LoadTextureRoutine(url);
		Game.game.SubscribeCoroutine(loadTextureRoutine);
		Game.game.StartCoroutine(loadTextureRoutine);
	}

	IEnumerator LoadTextureRoutine(string url)
	{
		UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
		Game.game.SubscribeWebRequest(www);
		yield return www.SendWebRequest();
		// On a network or HTTP error the error is only logged, and the image keeps its current
		// texture.
		if (www.isNetworkError || www.isHttpError)
		{
			Debug.Log(www.error);
		}
		else
		{
			try
			{
				// A failed cast or texture read is caught and logged; the colour turns white only
				// when a texture was obtained.
				Texture texture = ((DownloadHandlerTexture)www.downloadHandler).texture;
				if (texture != null)
				{
					image.texture = texture;
					image.color = Color.white;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError("Texture loaded from server invalid! " + e);
			}
		}
	}
}
