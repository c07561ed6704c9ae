/// <summary>
/// Kills its asset on collision with any object not on layer 8, but only while the GUI is in play
/// state.
/// </summary>
public class X_DieOnCollision : X_Die {
    public X_DieOnCollision() {
    }
    
    public override void Collide(UnityEngine.Collision hit) {
        if(hit.gameObject.layer != 8 && game.gui.guiState.Equals(GuiState.play))
        {
            Die();
        }
    }
}
