/// <summary>
/// Team of an asset. The int values index the team colours of MenuTeam and are stored in save
/// games, so the order must not change. None is no team and is never offered in the team menu.
/// </summary>
public enum Fraction { None, Neutral, Good, Evil };
