/*
 * Holds an icon, title and text for a popup, with default text, and has no behaviour of its own.
 */
using UnityEngine;

public class X_PopupPower : X_Power 
{
	public Sprite popupIcon;
	public string popupTitle = "Cinema";
	public string popupText = "Do you like action movies?";
}
