/*
 * Switches a connectivity toast between its loading and error panels. SetState shows one panel and
 * hides the other. The retry button and loading text are only exposed fields and are left for
 * other code to wire.
 */
using UnityEngine;

public class InternetConnectionToastMessage : MonoBehaviour
{
    public GameObject errorPanel;
    public GameObject loadingPanel;
    public UnityEngine.UI.Button retryButton;
    public UnityEngine.UI.Text loadingText;

    State state;

    public void SetState(State state)
    {
        this.state = state;

        if (this.state == State.Error)
        {
            errorPanel.SetActive(true);
            loadingPanel.SetActive(false);
        }
        else if (this.state == State.Loading)
        {
            errorPanel.SetActive(false);
            loadingPanel.SetActive(true);
        }
    }

    public enum State
    {
        Loading,
        Error,
    }
}
