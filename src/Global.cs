/*
 * Holds static game-wide state and small helpers for frame-based waiting, screen scaling and
 * integer checks, which any caller can use without an instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Global 
{
	public static int targetScreenHeight = 768;
	public static int score;
	
	public static IEnumerator Wait(float seconds) 
	{
		float counter = 0;
		
		while (counter < seconds)
		{
			counter += Time.deltaTime;
			yield return null;
		}
	}

	public static float GetHiResMultiplier ()
	{
		// This is screen height divided by 768, never below 1: a 1536-pixel-high screen gives 2,
		// and a 600-pixel screen gives 1.
		float multiplier = (float)Screen.height / (float)targetScreenHeight;
		return Mathf.Clamp (multiplier, 1, multiplier);
	}

	public static bool CheckIfOutOfRange (int index, int length)
	{
		// True only for indexes 0 through length-1, so index 5 with length 5 gives false.
		return index < length && index > -1;
	}

    public static bool IsOdd (int value)
    {
        return Mathf.Abs(value) % 2 == 1;
    }

	public static NewUIImage dragHelper = null;
	public static Text dragHelperLabel = null;
	public static bool isOverUI = false;
	public static bool ableToNavigate = true;

	public static Color correctColor = Color.white;
	public static Color wrongColor = Color.white;

	public static int currentSaveGame = 0;
    public static bool continueGame = false;
}
