/*
 * Panel whose closeButton calls FadeOut(0); closeButton must be assigned before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TogglePanel : Panel
{
    public Button closeButton;

    protected override void Awake()
    {
        base.Awake();

        closeButton.onClick.AddListener( delegate() 
        {
            FadeOut( 0 );    
        } );
    }
}
