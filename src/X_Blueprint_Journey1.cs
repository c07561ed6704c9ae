/*
 * Blueprint variant that forwards Initialization without the id, so the base default of -1 is
 * used. Its customized call adds nothing beyond the base result.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Blueprint_Journey1 : X_Blueprint
{
    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game);
    }

    public override bool DoCustomizedCall(string c)
    {
        if (!base.DoCustomizedCall(c))
        {
            return false;
        }

        if (c == "test")
        {
        }
        return true;
    }
}
