/*
 * Fades the hints title and grid together, passing 1 to FadeIn in ShowGrid and 0 to FadeOut in
 * HideGrid; Initialization only stores the Game reference.
 */
using UnityEngine;


public class HintsGrid : MonoBehaviour {

    private Game game;

    public NewUICanvasGroup hintsTitle;
    public NewUICanvasGroup hintsGrid;
    public ResponsiveElement lineHolder;

    public void Initialization(Game game) {
        this.game = game;
    }

    public HintsGrid ShowGrid() {

        hintsTitle.FadeIn(1f);
        hintsGrid.FadeIn(1f);

        return this;
    }

    public HintsGrid HideGrid() {
        hintsTitle.FadeOut(0f);
        hintsGrid.FadeOut(0f);

        return this;
    }


}
