using UnityEngine;

/// <summary>
/// Camera used for screenshots; all behaviour comes from TalnovoCamera.
/// </summary>
public class ScreenshotCamera : TalnovoCamera {

	public ScreenshotCamera() : base() {
	}
}
