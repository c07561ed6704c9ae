/*
 * Base component that stores the Game given to Initialization for subclasses and exposes an
 * inspector-set button grid and scroll rects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSetup : MonoBehaviour
{
    protected Game game;

    public LayoutGroup buttonsGrid;
    public ScrollRect[] scrollRectsToDrag;

    public virtual void Initialization( Game game )
    {
        this.game = game;
    }
}
