/*
 * Button that opens an alert with its inspector-set title and message. It first disables itself
 * and then passes itself to the alert as the calling button.
 */
using UnityEngine;

public class TriggerAlertButton : TalnovoButton
{
    public AlertOverlay alert;

    public string alertTitle;

    [TextArea]
    public string alertMessage;

    protected override void Awake()
    {
        // base.Awake is not called here, so button must already be assigned, for example in the
        // inspector.
        base.button.onClick.AddListener(
            delegate () {
                button.interactable = false;

                alert.Reset()
                     .SetCallingButton( button )
                     .SetTitle( alertTitle )
                     .SetMessage( alertMessage )
                     .FadeIn( 1.0f );
            } );
    }
}
