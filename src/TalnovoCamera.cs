/*
 * A base camera component that keeps the Game passed to Initialization for its subclasses.
 */
using UnityEngine;

public class TalnovoCamera : MonoBehaviour {

    protected Game game;

    public virtual void Initialization(Game game)
    {
        this.game = game;
    }
}
