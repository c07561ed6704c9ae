/*
 * Collects each input field's text under its GameObject's name, posts the fields through
 * TalnovoWebRequest and shows the reply in a form message. Submit stops any routine still running
 * before starting a new one, so only the latest submission reaches SubmitCallback. The loading
 * overlay fades in for the request and fades out after the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UploadController : MonoBehaviour 
{	
	public InputField[] formFields;
	public FormMessage formMessage;

	IEnumerator submitRoutine;

	public NewUICanvasGroup loadingOverlay;

	public virtual void Submit()
	{
		formMessage.HideMessage();

		PostWebRequestFormField[] formFields = new PostWebRequestFormField[this.formFields.Length];

		for(int i = 0; i < this.formFields.Length; i++)
		{
			// The field's GameObject name becomes the form key, so renaming the object in the
			// scene changes what is sent.
			formFields[i] = new PostWebRequestFormField( this.formFields[i].gameObject.name, this.formFields[i].text );
		}
		TalnovoWebRequest webRequest = new TalnovoWebRequest(Game.game, formFields, "https://login-service.example/api/login");

		if(submitRoutine != null)
			Game.game.StopCoroutine(submitRoutine);

		submitRoutine = SubmitRoutine(webRequest);

		Game.game.StartCoroutine(submitRoutine);
	}

	IEnumerator SubmitRoutine(TalnovoWebRequest webRequest)
	{
		loadingOverlay.FadeIn(1f);
		
		ReturnDataCoroutine requestRoutine = new ReturnDataCoroutine(Game.game, webRequest.PostRequestRoutine());
		yield return requestRoutine.coroutine;
		SubmitCallback(requestRoutine.result);
		
		loadingOverlay.FadeOut(0);
	}

	public virtual void SubmitCallback(object result)
	{
		formMessage.SetMessage((string)result);
		formMessage.ShowFormMessage();
		Debug.Log(result);
		gameObject.SetActive(false);
	}
}
