using UnityEngine.Events;

/// <summary>
/// Full-screen fader of the Gui; callers pass the code to run once the screen has faded in.
/// </summary>
public class Fader : CreatorFader
{
    public delegate void Callback();

    public void FadeIn(Callback callback)
    {
        FadeIn(new UnityAction(callback));
    }
}
