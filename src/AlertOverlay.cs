/*
 * An alert panel configured through chainable setters, with confirm and cancel buttons by default
 * or a single OK button for notifications. Reset restores the confirm/cancel mode and clears the
 * text, the confirm listeners and the calling button. SetupForNotification switches the panel to
 * OK only.
 */
using UnityEngine.UI;

public class AlertOverlay : Panel
{
	public delegate void NotificationCallback();

    public Text title;
	public Text message;
	
	Button callingButton;
	
	public Button confirmButton;
	public Button cancelButton;
	public Button okButton;

	public NotificationCallback notificationCallback;

	protected override void Awake()
	{
		base.Awake();

		this.cancelButton.onClick.AddListener(() =>
										 {
											 // Re-enables the button that opened the alert before
											 // that reference is cleared.
											 this.callingButton.interactable = true;
											 this.UnsetCallingButton().FadeOut(0f);
										 });

		this.okButton.onClick.AddListener(() =>
									  {
										  // The callback runs once and is then cleared, so a later
										  // OK without a new callback only closes the panel.
										  if (this.notificationCallback != null)
										  {
											  this.notificationCallback();
											  this.notificationCallback = null;
										  }

										  this.UnsetCallingButton().FadeOut(0f);

									  });
	}

	public AlertOverlay SetCallingButton(Button callingButton)
	{
		this.callingButton = callingButton;

		return this;
	}

	public AlertOverlay UnsetCallingButton()
	{
		this.callingButton = null;
		
		return this;
	}
	
	public AlertOverlay ResetConfirmButton()
	{
		// Clears the confirm listeners so a reused overlay does not run the previous caller's
		// action.
		this.confirmButton.onClick.RemoveAllListeners();
		
		return this;
	}

	public AlertOverlay SetTitle(string title)
	{
		this.title.text = title;

		return this;
	}

	public AlertOverlay SetMessage(string message)
	{
		this.message.text = message;

		return this;
	}

	public AlertOverlay SetupForNotification()
	{
		this.confirmButton.gameObject.SetActive(false);
		this.cancelButton.gameObject.SetActive(false);
		this.okButton.gameObject.SetActive(true);

		return this;
	}

	public AlertOverlay Reset()
	{
		this.okButton.gameObject.SetActive(false);
		this.confirmButton.gameObject.SetActive(true);
		this.cancelButton.gameObject.SetActive(true);

		this.ResetConfirmButton();
		this.UnsetCallingButton();

		this.title.text = string.Empty;
		this.message.text = string.Empty;
		
		return this;
	}
}
