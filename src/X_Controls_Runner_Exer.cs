/*
 * Replaces the runner's key and swipe input with a normalised "x" control value: a value at or
 * below 0.3 steps left, and one at or above 0.7 steps right.
 */
using UnityEngine;

public class X_Controls_Runner_Exer : X_Controls_Runner
{
    float oldVal = -1;

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
    }

    protected override void Steps()
    {
        float xPos = ControlInput.GetCurrentValue("x");
        float border = 0.3f;

        // Acts only when the value has changed since the last call (oldVal starts at -1), so
        // resting at 0.2 steps just once.
        if (xPos <= border && oldVal != xPos)
        {
            GoLeft();

        }
        else if (xPos >= (1 - border) && oldVal != xPos)
        {
            GoRight();
        }

        oldVal = xPos;
    }
}
