/*
 * A clickable autocomplete suggestion: clicking hides the owning list, copies this label's text
 * into the list's input field and clears every result.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoCompleteResult : TalnovoButton
{
    public Text label;
    private AutoCompleteList autoCompleteList;

    public override void OnClick()
    {
        base.OnClick();
        autoCompleteList.gameObject.SetActive(false);
        autoCompleteList.inputField.text = label.text;
        autoCompleteList.ClearAllResults();
    }

    /// <summary>
    /// Must be called before any click, because OnClick dereferences the stored list.
    /// </summary>
    public void SetAutoCompleteList(AutoCompleteList autoCompleteList)
    {
        this.autoCompleteList = autoCompleteList;
    }
}
