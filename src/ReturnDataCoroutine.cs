/*
 * Runs an enumerator as a coroutine on the game while recording each yielded value, so result
 * holds the last one once the coroutine ends.
 */
using System.Collections;
using UnityEngine;

public class ReturnDataCoroutine
{
    private IEnumerator target;

    public Coroutine coroutine { get; private set; }
    public object result;

    public ReturnDataCoroutine(Game game, IEnumerator target)
    {
        this.target = target;
        // Starts at once in the constructor; callers can yield on coroutine and then read result.
        this.coroutine = game.StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        while (target.MoveNext())
        {
            result = target.Current;
            yield return result;
        }
    }
}
