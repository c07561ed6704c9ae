/*
 * A toggle for one screenshot thumbnail. Select reports it to its controller, which switches off
 * the previous choice, and Deselect runs the toggle's off callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Talnovo.UI;

public class Screenshot : TalnovoToggle 
{
	public ScreenshotsController screenshotsController;

	[SerializeField] RawImage image;

	public string filename;

	public void Select()
	{
		screenshotsController.SetScreenshot(this);
	}

	public void Deselect()
	{
		Off();
	}

	public void SetImage(Texture2D texture)
	{
		image.texture = texture;
	}
}
