/// <summary>
/// Lists the table identifiers and the two selectable game modes.
/// </summary>
public enum Tables
{
    Actor,
}

public enum GameModel
{
    ordnary,
    crazy,
}
