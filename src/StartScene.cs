/*
 * Creates one pack button per entry in game.user.packs under buttonsGrid. Each button is
 * initialized, labelled with the pack's title and given its pack.
 */
using UnityEngine;

public class StartScene : SceneSetup
{
    public SceneButton packButtonTemplate;

    public override void Initialization( Game game )
    {
        base.Initialization( game );

        foreach ( Pack pack in game.user.packs )
        {
            // The as cast gives null unless the template carries a StartPackSceneButton.
            StartPackSceneButton packSceneButton = Instantiate( packButtonTemplate ) as StartPackSceneButton;
            packSceneButton.Initialization( game );
            packSceneButton.label.text = pack.title;
            packSceneButton.pack = pack;

            packSceneButton.transform.SetParent( buttonsGrid.transform );
            // SetParent keeps world scale, so the local scale is reset to 1.
            packSceneButton.transform.localScale = new Vector3( 1, 1, 1 );
        }
    }
}
