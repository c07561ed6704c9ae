/*
 * Keeps the IsVisible flag in step with the GameObject's active state whenever SetActive is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
	public NewUICanvasGroup loadingOverlay;
	public bool	IsVisible = true;

	public void SetActive(bool state)
	{
		IsVisible = state;
		gameObject.SetActive(state);
	}
}
