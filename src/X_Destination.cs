/// <summary>
/// A passive power whose constructor and Reach method have empty bodies.
/// </summary>
public class X_Destination : X_PassivePower {

    public X_Destination() {
    }

    public void Reach() {

    }
}
