/*
 * Wraps a Text with optional uppercasing, applied to the initial text at Awake and to each
 * SetText, and widens the rect to fit.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUIText : NewUICanvasGroup 
{
	public Text text;

	public bool uppercase = false;

	protected override void Awake () 
	{
		base.Awake ();
			
		text = GetComponent<Text>();

		if(uppercase) text.text = text.text.ToUpper();
	}

	public override void Start ()
	{
		base.Start ();
	}

	public Text SetText (string message)
	{
		if(uppercase) text.text = message.ToUpper();
		else text.text = message;

		// The width follows the text's preferred width while the height is kept.
		rect.sizeDelta = new Vector2(text.preferredWidth, rect.sizeDelta.y);

		return text;
	}


}
