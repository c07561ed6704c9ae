/*
 * Shows points feedback during play: one big popup, or small popups aimed at a target transform,
 * each with its own sound. All of it is skipped during the victory and failure substates and when
 * the amount is zero. Small popups are reused from a list. PoinzSmallToPool deactivates an item
 * and adds it back, and when the list is empty a new one is instantiated under this panel.
 * Initialization must run first, because every check reads game.gui and it also hands the Game to
 * the big popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GetPoinzOverlay : Panel {
    Game game;
    public PoinzSmall poinzSmallPrefab;
    public bool showingPoinzBig { get; set; }
    public PoinzBig poinzBig;
    List<PoinzSmall> poinzSmallPool = new List<PoinzSmall>();

    public void Initialization( Game game )
    {
        this.game = game;
        this.poinzBig.Initialization(game);
        gameObject.SetActive(true);
    }

	public void OnSubStateChange()
	{
	    // A big popup still on screen is hidden as soon as an end-of-round substate begins.
	    if (game.gui.guiSubState == GuiSubState.playVictory
	        || game.gui.guiSubState == GuiSubState.editorVictory
	        || game.gui.guiSubState == GuiSubState.playFailure
	        || game.gui.guiSubState == GuiSubState.editorFailure)
	    {
            poinzBig.gameObject.SetActive(false);
        }
    }

    public void ShowAddedPoinzBig( int poinz )
    {
        if (game.gui.guiSubState == GuiSubState.playVictory
            || game.gui.guiSubState == GuiSubState.editorVictory
            || game.gui.guiSubState == GuiSubState.playFailure
            || game.gui.guiSubState == GuiSubState.editorFailure)
        {
            return;
        }

        // While a big popup is flagged as showing, a new one is dropped rather than queued.
        if (showingPoinzBig)
        {
            return;
        }

        if (poinz == 0)
        {
            return;
        }

        SoundManager.Instance.Play2DClip(game.assets.styleAsset.bigPoinzSound);
        poinzBig.DoPoinzBig( poinz );
    }

    public void ShowAddedPoinzSmall( int poinz, Transform target )
    {
        if (game.gui.guiSubState == GuiSubState.playVictory
            || game.gui.guiSubState == GuiSubState.editorVictory
            || game.gui.guiSubState == GuiSubState.playFailure
            || game.gui.guiSubState == GuiSubState.editorFailure)
        {
            return;
        }

        if (poinz == 0)
        {
            return;
        }

        SoundManager.Instance.Play2DClip(game.assets.styleAsset.smallPoinzSound);

        PoinzSmall poinzSmall = null;
        // The item is taken from the front and removed, so it can't be handed out again before it
        // is returned.
        if (poinzSmallPool.Count > 0)
        {
            poinzSmall = poinzSmallPool[0];
            poinzSmallPool.Remove( poinzSmall );
        }
        else
        {
            poinzSmall = Instantiate( poinzSmallPrefab );
            poinzSmall.transform.SetParent( transform );
            // SetParent keeps world scale by default and adjusts local scale to do so, so local
            // scale is forced back to one.
            poinzSmall.transform.localScale = Vector3.one;
            poinzSmall.Initialization( game );
        }
        poinzSmall.DoPoinzSmall( poinz, target );
    }
    IEnumerator ShowAddedPoinzroutine()
    {
        FadeIn(1);
        yield return new WaitForSeconds( 0.5f );
        FadeOut(0);
    }

    /// <summary>
    /// Returned items go to the end of the list and reuse takes from the front, so the earliest
    /// returned item is reused first.
    /// </summary>
    public void PoinzSmallToPool( PoinzSmall poinz )
    {
        poinzSmallPool.Add(poinz);
        poinz.gameObject.SetActive(false);
    }
}
