/*
 * Posts name/value form fields to a URL as a Unity coroutine and sorts the reply. The constructor
 * fills a WWWForm from the fields. PostRequestRoutine sends the form, tries to parse the body as a
 * TalnovoError, and yields either that error or the raw text. A Set-Cookie header from a non-error
 * reply is kept and sent as Cookie on a later run of the same instance.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Talnovo.ErrorHandling;

/// <summary>
/// Each run of the routine yields a TalnovoError, the reply text, or null on a network error.
/// </summary>
public class TalnovoWebRequest 
{
	WWWForm form = new WWWForm();

	string url = string.Empty;
	string sessionCookieString = string.Empty;

	public TalnovoWebRequest(Game game, PostWebRequestFormField[] formFields, string url)
	{
		this.url = url;

		foreach(PostWebRequestFormField f in formFields)
			form.AddField(f.fieldName, f.fieldValue);
	}

	public IEnumerator PostRequestRoutine()
	{
		// With no URL the routine ends without yielding anything at all.
		if(string.IsNullOrEmpty(url))
			yield break;

		using (UnityWebRequest www = UnityWebRequest.Post(url, form))
		{
			www.chunkedTransfer = false;

			www.downloadHandler = new DownloadHandlerBuffer();

			if(!string.IsNullOrEmpty(sessionCookieString))
				www.SetRequestHeader("Cookie", sessionCookieString);

			yield return www.SendWebRequest();

			if(www.isNetworkError)
			{
				yield return null;
			}
			else
			{
				Debug.Log("[Talnovo Web Request] " + www.downloadHandler.text);
				
				TalnovoError error = null;

				try
				{
					error =	JsonUtility.FromJson<TalnovoError>(www.downloadHandler.text);
				}
				catch
				{
					error = null;
				}
	
				// JsonUtility can build an object from any JSON body, so the error is only
				// accepted when its type field is exactly "error".
				if(error != null && IsTalnovoError(error))
				{	
					Debug.LogError(error.message);
					yield return error;
				}
				else
				{
					yield return www.downloadHandler.text;
					// The cookie is read only if the caller advances the enumerator again after
					// receiving the text.
					if(www != null)
						if(www.GetResponseHeaders() != null)
							www.GetResponseHeaders().TryGetValue("SET-COOKIE", out sessionCookieString);
				}
			}
		}
	}

	public static bool	IsTalnovoError(object checkObject)
	{
		if(checkObject is TalnovoError)
		{
			TalnovoError error = (TalnovoError)checkObject;
			if(!string.IsNullOrEmpty(error.type) && error.type.Equals("error"))
				return true;

			return false;
		}
		return false;
	}
}

public class PostWebRequestFormField
{
	public string fieldName;
	public string fieldValue;

	public PostWebRequestFormField(string fieldName, string fieldValue)
	{
		this.fieldName = fieldName;
		this.fieldValue = fieldValue;
	}
}
