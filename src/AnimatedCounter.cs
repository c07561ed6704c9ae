/*
 * Animates a UI number one step at a time toward a target, then plays a short scale pop on its
 * label. CountTo restarts a single counting coroutine, and DoPopout restarts a single pop
 * coroutine, so repeated calls replace a running animation rather than stacking a second one. Both
 * coroutines run on the Game passed to Initialization, which must be called before either method.
 * SetCounterValue is the only place that changes currentValue, and it also writes the label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimatedCounter : MonoBehaviour {
    Game game;
    public Text valueLabel;
    /// <summary>
    /// Steps per second: a step fires once deltaTime*counterSpeed adds up to at least 1, so 30
    /// gives about 30 steps a second and counting from 0 to 90 takes roughly 3 seconds.
    /// </summary>
    public float counterSpeed = 30;
    IEnumerator counterRoutine;
    IEnumerator popoutRoutine;

    int currentValue = 0;

    public void Initialization( Game game )
    {
        this.game = game;
    }

    public void CountTo( int targetAmount )
    {
        // Without this stop, two routines could step currentValue at once and overshoot or fight
        // over the label.
        if ( counterRoutine != null )
        {
            game.StopCoroutine( counterRoutine );
        }
        counterRoutine = CounterRoutine( targetAmount );
        game.StartCoroutine( counterRoutine );
    }

    IEnumerator CounterRoutine( int targetAmount )
    {
        // An equal target falls into the else branch, where the loop doesn't run, so the value
        // stays put and only the pop plays.
        if (currentValue < targetAmount)
        {
            while (currentValue < targetAmount)
            {
                float subCounter = 0;
                while (subCounter < 1)
                {
                    subCounter += Time.deltaTime*counterSpeed;
                    yield return null;
                }

                SetCounterValue(currentValue + 1);
            }
        }
        else
        {
            while (currentValue > targetAmount)
            {
                float subCounter = 0;
                while (subCounter < 1)
                {
                    subCounter += Time.deltaTime * counterSpeed;
                    yield return null;
                }

                SetCounterValue(currentValue -1);
            }
        }

        DoPopout();
    }

    public void SetCounterValue( int value )
    {
        currentValue = value;
        valueLabel.text = value.ToString();
    }

    public void DoPopout()
    {
        if (popoutRoutine != null)
        {
            game.StopCoroutine(popoutRoutine);
        }

        popoutRoutine = PopoutRoutine();
        game.StartCoroutine(popoutRoutine);
    }

    IEnumerator PopoutRoutine()
    {
        float counter = 0;
        // The counter sweeps 0 to π, so s rises to 1 halfway through and falls back to 0. It
        // advances by 7π per second, so the pop lasts about a seventh of a second.
        while (counter < Mathf.PI)
        {
            float s = Mathf.Sin(counter);

            float targetScale = Mathfx.Berp(1, 1 + s / 2, counter);
            valueLabel.transform.localScale = new Vector3(targetScale, targetScale, 1);

            counter += Time.deltaTime * Mathf.PI * 7;

            yield return null;
        }
        // The last frame can leave the scale slightly off 1, so it is reset here.
        valueLabel.transform.localScale = Vector3.one;
    }
}
