/// <summary>
/// Derives from X_GroundAsset unchanged, declaring and overriding no members.
/// </summary>
public class X_Road_Crossing : X_GroundAsset
{
}
