/// <summary>
/// Stored by number in level assets, so new values go at the end.
/// </summary>
public enum TileType
{
    Empty,
    Standard,
    Source,
    Destination,
    Multicolor,
    ForcedColor,
    Wifi,
    Star
}
