namespace Talnovo.Web
{
	using System;
	using System.Collections;

	using UnityEngine;
	using UnityEngine.Networking;

	using Talnovo.Constants;

	/// <summary>
	/// RemoteJsonLoader (using UnityWebRequest)
	/// This script contains all the methods to be used to load remote json data of a specified type from the web.
	/// It uses the UnityEngine.Networking.UnityWebRequest class to send POST requests to the remote server.
	/// </summary>
	public class RemoteJsonLoader : MonoBehaviour
	{	
		[SerializeField] private bool debugWebFormFields;
		[SerializeField] private bool debugDownloadHandlerText;
		[SerializeField] private bool copyResultToClipboard;

		/// <summary>
		/// Occurs when the loading procedure has been completed.
		/// </summary>
		public event EventHandler<LoadedRemoteJsonEventArgs> LoadedRemoteJson;
		
		/// <summary>
		/// Load json data from a remote server. Call this method with the type of json data and
		/// the URL of the server it should be loaded from.
		/// </summary>
		public void LoadFromRemoteJson<T>(string url, params WebFormField[] formFields)
		{
			// An empty url is only logged, and no event is raised.
			if (string.IsNullOrEmpty(url))
			{
				Debug.LogError($"{nameof(RemoteJsonLoader)}: The {nameof(url)} string is either null or empty. Can't load from an empty url; Procedure failed! ");
				return;
			}

			// JsonUtility only fills types marked [Serializable], so anything else is rejected
			// before any request is sent.
			if (typeof(T).IsSerializable == false)
			{
                Debug.LogError($"{nameof(RemoteJsonLoader)}: The specified type {typeof(T).FullName} is not serializable (doesn't have the [System.Serializable] attribute). Loading procedure failed!");
				return;
			}

			// The coroutine runs on Game.game, not on this component, so it keeps running while
			// this loader is disabled.
			Game.game.StartCoroutine(LoadRoutine<T>(url, formFields));
		}

        /// <summary>
        /// Routine that attempts to load a remote json file, deserialize it and
        /// raise the LoadedRemoteJson event with the result.
        /// </summary>
        IEnumerator LoadRoutine<T>(string url, WebFormField[] formFields)
		{
			WWWForm form = new WWWForm();
			if (object.ReferenceEquals(formFields, null) == false && formFields.Length > 0)
			{
				// Fields are added as given, with no skipping of empty names or values, unlike
				// RemotePostRequest.
				for (int i = 0; i < formFields.Length; i++)
				{
					WebFormField formField = formFields[i];
					form.AddField(formField.fieldName, formField.fieldValue);
					if (debugWebFormFields == true)
					{
						Debug.Log($"WebFormField {i}: {formField}");
					}
				}
			}

			using (UnityWebRequest www = UnityWebRequest.Post(url, form))
			{
				// Sends the form with a Content-Length header instead of chunked transfer
				// encoding.
				www.chunkedTransfer = false;

				yield return www.SendWebRequest();
				yield return YieldInstructions.WAIT_FOR_END_OF_FRAME;

				if (debugDownloadHandlerText == true)
				{
					Debug.Log(www.downloadHandler.text);
				}

				if (copyResultToClipboard == true)
				{
					GUIUtility.systemCopyBuffer = www.downloadHandler.text;
				}

				// Subscribers get the response body even on failure, so a server error message
				// stays readable.
				if (www.isNetworkError || www.isHttpError)
				{
					Debug.LogError(www.error);
					if (LoadedRemoteJson != null)
					{
						LoadedRemoteJson(this, new LoadedRemoteJsonEventArgs(false, www.error, null, www.downloadHandler.text));
					}
				}
				else
				{
					Debug.Log($"{nameof(RemoteJsonLoader)}: Form uploaded successfully! Loading remote json...");
			
					try
					{
						// Malformed JSON throws here and is reported through the catch with
						// success false.
						T deserialized = JsonUtility.FromJson<T>(www.downloadHandler.text);
						if (LoadedRemoteJson != null)
						{
							// An exception thrown by a subscriber is also caught below, which
							// raises the event a second time with success false.
							LoadedRemoteJson(this, new LoadedRemoteJsonEventArgs(true, null, deserialized, www.downloadHandler.text));
						}
						Debug.Log($"{nameof(RemoteJsonLoader)}: Loaded data successfully!");
					}
					catch (Exception e)
					{
						Debug.LogError($"{nameof(RemoteJsonLoader)}: There was an error loading the remote json! Error message: {e}");
						if (LoadedRemoteJson != null)
						{
							LoadedRemoteJson(this, new LoadedRemoteJsonEventArgs(false, e.ToString(), null, www.downloadHandler.text));
						}
					}
				}
			}
		}
	}
}
