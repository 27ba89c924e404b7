/*
 * Connection checks that the generator uses to decide whether a path may enter a tile in a given
 * direction.
 */
using PrineRex.Utils.Math;

public static class LevelGeneratorUtils
{
    public static bool HasTileConnection(TileModel tile, Point2D connection)
    {
        foreach(ConnectionLayer connectionLayer in tile.connectionLayers)
        {
            if (connectionLayer.connections.Contains(connection))
                return true;
        }
        return false;
    }

    public static bool IsMulticolorConnectionPossible(TileModel tile, Point2D connection)
    {
        // True only for a tile with exactly one layer of exactly two connections that does not
        // already use this direction.
        return tile.connectionLayers.Count == 1 && tile.connectionLayers[0].connections.Count == 2 && !HasTileConnection(tile, connection);
    }
}
