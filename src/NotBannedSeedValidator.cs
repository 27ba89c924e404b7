using System;

public class NotBannedSeedValidator : LevelValidator
{
    public NotBannedSeedValidator(params int[] bannedSeeds) : base(bannedSeeds)
    {
    }

    /// <summary>
    /// Rejects the level built from a banned seed.
    /// </summary>
    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        return Array.IndexOf(parameters, parameter) < 0;
    }
}
