/*
 * Counts the empty cells of the grid and accepts the level only while that count stays below the
 * limit given to the constructor.
 */
using PrineRex.Utils.Math;

public class EmptyTilesValidator : LevelValidator
{
    private int maxEmptyTiles;

    public EmptyTilesValidator(int maxEmptyTiles) : base() 
    {
        this.maxEmptyTiles = maxEmptyTiles;
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        int emptyCount = 0;
        for (int x = 0; x < levelModel.size.x; x++)
        {
            for (int y = 0; y < levelModel.size.y; y++)
            {
                TileModel tile = levelModel.GetTile(x, y);
                if (tile == null)
                    emptyCount++;
            }
        }

        // The comparison is strict. With maxEmptyTiles 3, a level with 3 empty cells fails and one
        // with 2 passes.
        return emptyCount < maxEmptyTiles;
    }
}
