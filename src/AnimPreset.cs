/// <summary>
/// Names of animations shared by the character models.
/// </summary>
public static class AnimPreset
{
    public const string attack = "attack";
    public const string jump = "jump";
}
