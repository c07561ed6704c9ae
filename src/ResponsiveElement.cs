/*
 * Hides this canvas group on phones and shows it otherwise, recording the choice in
 * shouldBeVisible during Initialization.
 */
using UnityEngine;

public class ResponsiveElement : NewUICanvasGroup {

	private Game game;

	public bool shouldBeVisible = true;

	public void Initialization(Game game) {
		this.game = game;

		if (this.game.IsPhone()) {
			this.shouldBeVisible = false;
			this.Hide();
		} else {
			this.shouldBeVisible = true;
			this.Show();
		}
	}

}
