/*
 * Builds a fresh GameplayModel from the level, initializes it, and passes only when the victory
 * check holds on that model.
 */
using UnityEngine;

public class LevelWinnableValidator : LevelValidator
{
    private GameplayModel gameplayModel;

    public LevelWinnableValidator() : base()
    {
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        gameplayModel = new GameplayModel(levelModel);
        gameplayModel.Initialize();

        if (!gameplayModel.CheckVictoryConditions())
            return false;

        return true;
    }
}
