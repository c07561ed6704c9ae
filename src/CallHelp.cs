/*
 * Stores the Game reference plus an icon, title and text set in the Inspector.
 */
using UnityEngine;

public class CallHelp : MonoBehaviour
{
	Game game;
	public Sprite icon;
	public string title;
	public string text;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	public void PressedCallHelp()
	{
	}
}
