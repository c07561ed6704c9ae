/*
 * Sends a form POST and hands the response to callers. Post checks the URL and starts PostRoutine
 * as a coroutine, keeping its enumerator for GetPostRoutine. The routine builds the form and waits
 * for the reply, then passes the body text and bytes to the optional callbacks and finally raises
 * Posted.
 */
namespace Talnovo.Web
{
    using System;
    using System.Collections;
    
    using UnityEngine;
    using UnityEngine.Networking;
    using Talnovo.Constants;

	public class RemotePostRequest : MonoBehaviour
	{
		[SerializeField] private bool debugLogResponse;
		[SerializeField] private bool debugLogFormFields;
		[SerializeField] private bool copyResponseToClipboard;
        private IEnumerator postRoutine;

		public event Action Posted;

		/// <summary>
		/// Post the form fields to the specified url. You can optionally subscribe
		/// to the routine's finish callbacks.
		/// </summary>
		public void Post(string url, Action<string> textCallback = null, Action<byte[]> rawDataCallback = null, params WebFormField[] webFormFields)
		{
			if (string.IsNullOrEmpty(url))
			{
				throw new ArgumentException($"{nameof(RemotePostRequest)}: The specified url string is either null or empty!", "url");
			}

			// Each call replaces the stored enumerator, so GetPostRoutine returns only the most
			// recently started request.
			postRoutine = PostRoutine(url, textCallback, rawDataCallback, webFormFields);
			StartCoroutine(postRoutine);
		}

        public IEnumerator GetPostRoutine()
        {
            return postRoutine;
        }

        private IEnumerator PostRoutine(string url, Action<string> textCallback, Action<byte[]> rawDataCallback, WebFormField[] webFormFields)
		{
			WWWForm form = new WWWForm();
			if (webFormFields != null && webFormFields.Length > 0)
			{
				foreach (WebFormField field in webFormFields)
				{
					// A field with a null or empty name or value is left out of the form and is
					// not logged.
					if (string.IsNullOrEmpty(field.fieldName) == true || string.IsNullOrEmpty(field.fieldValue) == true)
					{
						continue;
					}

					if (debugLogFormFields == true)
					{
						Debug.Log($"FormField: {field}");
					}
		
					form.AddField(field.fieldName, field.fieldValue);
				}
			}

			using (UnityWebRequest www = UnityWebRequest.Post(url, form))
			{	
				www.chunkedTransfer = false;
                
				yield return www.SendWebRequest();
				yield return YieldInstructions.WAIT_FOR_END_OF_FRAME;

				// An HTTP or network error is only logged; the callbacks below still run with
				// whatever body came back.
				if (www.isNetworkError || www.isHttpError)
				{
					Debug.LogError($"{www.downloadHandler.text}");
				}

				if (debugLogResponse == true)
				{
					Debug.Log(www.downloadHandler.text);
				}

				if (copyResponseToClipboard == true)
				{
					GUIUtility.systemCopyBuffer = www.downloadHandler.text;
				}

				textCallback?.Invoke(www.downloadHandler.text);
				rawDataCallback?.Invoke(www.downloadHandler.data);
			}

            // Posted fires after the using block has disposed the request, and it carries no
            // response data.
            Posted?.Invoke();
		}
	}
}
