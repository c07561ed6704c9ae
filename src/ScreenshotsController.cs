/*
 * Rebuilds a row of screenshot toggles from base64-encoded thumbnails and keeps one of them
 * selected at a time. SetupScreenshots destroys the previous set and clones the template under the
 * container for each thumbnail. It then selects the first clone and switches it on. Each
 * Screenshot calls back into SetScreenshot when it is chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotsController : MonoBehaviour 
{
	Screenshot screenshot;
	readonly List<Screenshot> screenshots = new List<Screenshot>(5);

	public Screenshot screenshotTemplate;
	public RectTransform screenshotsContainer;

	public void SetScreenshot(Screenshot screenshot)
	{
		// Only a different earlier selection is switched off, so choosing the current one again
		// leaves it on.
		if (this.screenshot != null && this.screenshot != screenshot)
			this.screenshot.Deselect();
		this.screenshot = screenshot;
	}

	public Screenshot GetScreenshot()
	{
		return screenshot;
	}

	public void SetupScreenshots(ThumbnailElement[] screenshots)
	{
		foreach (Screenshot screenshot in this.screenshots)
		{
			Destroy(screenshot.gameObject);
		}
		this.screenshots.Clear();
		foreach (ThumbnailElement thumbnailElement in screenshots)
		{
			Screenshot screenshot = Instantiate(screenshotTemplate, screenshotsContainer.transform);
			screenshot.screenshotsController = this;
			byte[] fileData = Convert.FromBase64String(thumbnailElement.base64encoded);
			// LoadImage replaces the 512x512 starting size with the decoded image's own
			// dimensions.
			Texture2D texture = new Texture2D(512, 512);
			texture.LoadImage(fileData);
			screenshot.SetImage(texture);
			screenshot.filename = thumbnailElement.filename;
			screenshot.gameObject.SetActive(true);
			this.screenshots.Add(screenshot);
		}
		if (this.screenshots.Count > 0)
		{
			SetScreenshot(this.screenshots[0]);
			this.screenshots[0].On();
		}
	}
}
