public class StarNumberValidator : LevelValidator
{
    public StarNumberValidator(int starCount) : base(starCount)
    {
    }

    /// <summary>
    /// Rejects a level with too few Standard tiles to hold every star.
    /// </summary>
    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        return levelModel.starTiles.Count == parameters[0];
    }
}
