/*
 * Rejects a level as soon as any occupied cell holds a connection layer with no connections. Empty
 * cells are skipped, so a level with no tiles passes.
 */
using PrineRex.Utils.Math;

public class EmptyConnectionsValidator : LevelValidator
{
    public EmptyConnectionsValidator() : base()
    {
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        for (int x = 0; x < levelModel.size.x; x++)
        {
            for (int y = 0; y < levelModel.size.y; y++)
            {
                TileModel tile = levelModel.GetTile(x, y);
                if(tile != null)
                {
                    foreach(ConnectionLayer connectionLayer in tile.connectionLayers)
                    {
                        if (connectionLayer.connections.Count == 0)
                            return false;
                    }
                }
            }
        }

        return true;
    }
}
