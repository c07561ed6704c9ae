/*
 * Blasts the asset once. It runs the asset's blast hook and sound, spawns the optional feather
 * blast, awards small points during play and kills the asset. Any later call returns at once
 * because the flag is set.
 */
using UnityEngine;

public class X_Blast : X_Power
{
    public FeatherBlast featherBlast;
    private bool blasted;

    public virtual void Blast()
    {
        if (blasted)
        {
            return;
        }
        asset.OnBlast();
        asset.PlaySound("blast");
        if (featherBlast)
        {
            GameObject fBlast = Instantiate(featherBlast.gameObject, this.transform.position, Quaternion.identity);
            fBlast.GetComponent<FeatherBlast>().Initialization(game, asset);
        }

        if (game.gui.guiState == GuiState.play)
        {
            game.controls.gameMechanics.DoPoinzSmall(30, asset.transform);
        }
        asset.Kill();
        blasted = true;
    }
}
