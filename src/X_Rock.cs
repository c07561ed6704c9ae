/// <summary>
/// Derives from X_Asset unchanged, declaring and overriding no members.
/// </summary>
public class X_Rock : X_Asset
{
}
