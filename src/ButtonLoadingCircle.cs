/*
 * Caches the Image on this object; image stays null until Initialization runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLoadingCircle : MonoBehaviour
{
	[HideInInspector]
	public Image image;

	public void Initialization()
	{
		this.image = this.GetComponent<Image>();
	}
}
