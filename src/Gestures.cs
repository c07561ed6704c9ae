using UnityEngine;

/// <summary>
/// Gesture hint of the tutorial: a hand shown on the interface element the step asks the
/// player to use.
/// </summary>
public class Gestures : MonoBehaviour
{
    private Game game;

    public void Initialization(Game game)
    {
        this.game = game;

        DisplayHide(false);
    }

    public void ShowGesture(Transform target)
    {
        transform.position = target.position;
        DisplayHide(true);
    }

    public void DisplayHide(bool onOff)
    {
        gameObject.SetActive(onOff);
    }
}
