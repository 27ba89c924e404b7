public class MulticolorDestinationsValidator : LevelValidator
{
    public MulticolorDestinationsValidator() : base()
    {
    }

    /// <summary>
    /// Rejects a path that ended on a Multicolor tile, which leaves a destination asking for two
    /// colours.
    /// </summary>
    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        foreach (TileModel tile in levelModel.destinationTiles)
        {
            if (tile.connectionLayers.Count > 1)
                return false;
        }

        return true;
    }
}
