/// <summary>
/// Serializable data holder with a single public string array named data.
/// </summary>
[System.Serializable]
public class LeaderboardUsers
{
    public string[] data;
}
