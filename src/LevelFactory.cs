/*
 * Converts between LevelModel and its ScriptableObject form. Loading creates an empty model of the
 * stored size and adds each stored tile. Saving walks the grid and stores every non-null cell. The
 * stored tile order therefore follows the grid walk, not the order the tiles were loaded in.
 */
using UnityEngine;
using Math = PrineRex.Utils.Math;

public static class LevelFactory {
    public static LevelModel CreateLevelModel(Math.Point2D size) {
        return new LevelModel(size);
    }

    public static LevelModel CreateLevelModel(SerializedLevelModel serializedLevelModel) {
        var levelModel = CreateLevelModel(serializedLevelModel.size);

        foreach (var serializedTile in serializedLevelModel.serializedTiles) {
            var tileModel = TileFactory.CreateTileModel(serializedTile, levelModel);

            // Each tile is added to the level before its Initialize runs, so Initialize sees the
            // tile already placed in levelModel.
            levelModel.AddTile(tileModel);
            tileModel.Initialize();
        }

        return levelModel;
    }

    public static SerializedLevelModel SerializeLevelModel(LevelModel levelModel) {
        // Each call creates a new ScriptableObject instance that holds only the size and tile list
        // set here.
        var serializedLevelModel = ScriptableObject.CreateInstance<SerializedLevelModel>();
        serializedLevelModel.size = levelModel.size;
        serializedLevelModel.serializedTiles = new System.Collections.Generic.List<SerializedTileModel>();

        // The x loop is the outer loop, so tiles are saved column by column, and empty cells are
        // skipped.
        for (int x = 0; x < levelModel.size.x; x++) {
            for (int y = 0; y < levelModel.size.y; y++) {
                TileModel tile = levelModel.GetTile(x, y);

                if (tile == null) continue;

                serializedLevelModel.serializedTiles.Add(
                    TileFactory.SerializeTileModel(tile)
                );
            }
        }
        
        return serializedLevelModel;
    }
}
