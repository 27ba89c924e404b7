/// <summary>
/// The editor steps through these in order when a cell's type is cycled.
/// </summary>
public enum EditorTileType
{
    Standard,
    Destination,
    ForcedColor,
    Source,
    Star,
    Wifi,
    Bridge,
    Crossroads
}
