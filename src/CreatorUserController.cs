/*
 * Base class for forms. Submit gathers each input field's text, keyed by the field's GameObject
 * name, appends any extra fields, and posts them to apiEndpoint through a coroutine run on
 * Game.game. That coroutine shows loadingOverlay, waits for the result, routes it through
 * SubmitCallback to the subclass's OnError or OnSuccess and the matching UnityEvent, and then
 * hides the overlay. Update lets Tab move focus to the next selectable below.
 */
using UnityEngine;
using UnityEngine.UI;
using Talnovo.ErrorHandling;
using System.Collections;
using System.Collections.Generic;

public abstract class CreatorUserController : MonoBehaviour
{
    public string apiEndpoint;
    public InputField[] formFields;
    /// <summary>
    /// Starts as an empty array, so Submit adds nothing extra until SetAdditionalRequestFields
    /// replaces it; the array reference is stored, not copied.
    /// </summary>
    private PostWebRequestFormField[] additionalRequestFields = new PostWebRequestFormField[0];
    public FormMessage formMessage;

    public NewUICanvasGroup loadingOverlay;

    /// <summary>
    /// Tracks the submission in flight so Submit can stop it before starting another.
    /// </summary>
    private IEnumerator submitRoutine;
    public UnityEngine.Events.UnityEvent submitSuccessCallback;
    public UnityEngine.Events.UnityEvent submitErrorCallback;

    private UnityEngine.EventSystems.EventSystem system;
    void Start()
    {
        system = UnityEngine.EventSystems.EventSystem.current;
    }

    public virtual void SetAdditionalRequestFields(PostWebRequestFormField[] fields)
    {
        additionalRequestFields = fields;
    }
    public virtual void Submit()
    {
        // Clears any earlier message; a form without a FormMessage skips this step.
        if (formMessage)
        {
            formMessage.HideMessage();
        }

        List<PostWebRequestFormField> fields = new List<PostWebRequestFormField>();

        for (int i = 0; i < formFields.Length; i++)
        {
            // The field's GameObject name becomes the request field name, so renaming an input
            // object changes the name that is sent.
            fields.Add(new PostWebRequestFormField(formFields[i].gameObject.name, formFields[i].text));
        }

        // Extra fields follow the input fields, and both end up in one array in that order.
        for (int i = 0; i < additionalRequestFields.Length; i++)
        {
            fields.Add(new PostWebRequestFormField(additionalRequestFields[i].fieldName, additionalRequestFields[i].fieldValue));
        }

        TalnovoWebRequest webRequest = new TalnovoWebRequest(Game.game, fields.ToArray(), apiEndpoint);

        // Stopping the previous routine means its SubmitCallback and overlay fade-out never run;
        // the new routine shows the overlay again.
        if (submitRoutine != null)
        {
            Game.game.StopCoroutine(submitRoutine);
        }

        submitRoutine = SubmitRoutine(webRequest);
        
        // Runs on Game.game rather than on this component, so deactivating this object does not
        // halt the request.
        Game.game.StartCoroutine(submitRoutine);
    }

    public abstract void OnError(TalnovoError error);
    public abstract void OnSuccess(object result);

    void Update()
    {
        // Acts only when the selected object has a Selectable; if nothing is found below it, focus
        // stays where it is.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (system.currentSelectedGameObject && system.currentSelectedGameObject.GetComponent<Selectable>())
            {
                Selectable nextSelectable = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

                if (nextSelectable != null)
                {
                    InputField inputfield = nextSelectable.GetComponent<InputField>();

                    if (inputfield != null)
                    {
                        inputfield.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(system)); //if it's an input field, also set the text caret
                    }

                    system.SetSelectedGameObject(nextSelectable.gameObject, new UnityEngine.EventSystems.BaseEventData(system));
                }
            }
        }
    }

    private IEnumerator SubmitRoutine(TalnovoWebRequest webRequest)
    {
        // The overlay is shown before the request starts and hidden only after SubmitCallback
        // returns, so the subclass handlers run while it is still visible.
        loadingOverlay.FadeIn(1);

        ReturnDataCoroutine requestRoutine = new ReturnDataCoroutine(Game.game, webRequest.PostRequestRoutine());

        // Suspends until the POST finishes, after which requestRoutine.result holds either the
        // response data or an error object.
        yield return requestRoutine.coroutine;

        SubmitCallback(requestRoutine.result);

        loadingOverlay.FadeOut(0);
    }

    public virtual void SubmitCallback(object result)
    {
        // Errors are logged, passed to OnError, and then submitErrorCallback fires; any other
        // result goes to OnSuccess and then submitSuccessCallback, so subclass handling runs
        // before the inspector events.
        if (TalnovoWebRequest.IsTalnovoError(result))
        {
            var error = (TalnovoError)result;
            Debug.LogError(error.message);

            OnError(error);
            submitErrorCallback.Invoke();

        }
        else
        {
            OnSuccess(result);
            submitSuccessCallback.Invoke();
        }
    }

    /// <summary>
    /// Empties only the listed input fields; additional request fields are left untouched.
    /// </summary>
    public void ClearForm()
    {
        foreach (var field in formFields)
        {
            field.text = string.Empty;
        }
    }
}

/// <summary>
/// Serializable data holders: a user with a nickname, picture, description and ID, and a wrapper
/// that pairs the user with a userToken.
/// </summary>
[System.Serializable]
public class TalnovoUser
{
    public string nickname;
    public string profile_picture;
    public string description;
    public int ID;

}
[System.Serializable]
public class TalnovoUserWrapper
{
    public string userToken;
    public TalnovoUser user;
}
