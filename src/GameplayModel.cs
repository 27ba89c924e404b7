/*
 * Holds the rules state for one level. Initialize makes sure the level's tile id order covers
 * every tile, then energizes from the sources and counts energized stars. Each accepted input
 * rotates a tile, recomputes distances outward from it, re-energizes, groups tiles by distance
 * into GameplayTileData, recounts stars and checks that every destination is energized before
 * raising MoveCompleted. Distances and energy live on the tiles themselves, so each pass clears
 * them first. tileConnectionLayers is a scratch list shared by HandleOldTileDirections and
 * CountDistance.
 */
using System.Collections.Generic;
using System.Linq;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.Events;
using Math = PrineRex.Utils.Math;

public class GameplayModel {
    /// <summary>
    /// These are plain delegate fields, not events. MoveCompleted is null-checked, while
    /// PointsChanged goes through the Dispatch extension.
    /// </summary>
    public UnityAction<GameplayTileData> MoveCompleted;
    public UnityAction PointsChanged;

    /// <summary>
    /// Before a rotation this list receives copies of the tile's old layers, and CountDistance then
    /// appends the new ones. Neighbours along both the old and the new connections therefore get
    /// distances.
    /// </summary>
    private readonly List<ConnectionLayer> tileConnectionLayers;

    private GameplayTileData gameplayTileData;

    public GameplayModel(LevelModel levelModel) {
        this.levelModel = levelModel;
        this.tileConnectionLayers = new List<ConnectionLayer>();
    }

    public LevelModel levelModel { get; private set; }
    public bool gameplayWon { get; private set; }
    /// <summary>
    /// The first value is the number of energized star tiles and the second is the total number of
    /// star tiles.
    /// </summary>
    public Tuple<int, int> Points { get; private set; }

    public void Initialize() {
        CheckAndBakeTileOrder();

        Energize();
        CalculatePoints();
    }

    public void HandlePlayerInput(int id) {
        // gameplayWon is never reset, so after a win every later input is ignored and
        // MoveCompleted is no longer raised.
        if (gameplayWon) return;

        TileModel tile = levelModel.GetTile(id);
        
        // The layers are captured as deep clones before Rotate runs, so the copies keep the
        // pre-rotation directions.
        HandleOldTileDirections(tile);

        if (tile != null) {
            tile.Rotate();
        }

        // Distances are stored on the tiles, so they are reset to -1 before the new count. Any
        // tile the count does not reach stays at -1.
        ClearDistance();

        CountDistance(tile);

        Energize();

        CalculateGameplayTileData();

        CalculatePoints();

        if (CheckVictoryConditions()) {
            gameplayWon = true;
        }

        // The event is raised on every accepted input. When this move won, gameplayWon is already
        // set at this point.
        MoveCompleted?.Invoke(gameplayTileData);
    }

    public GameplayTileData GetSourceToDestinationData() {
        ClearDistance();

        foreach (var tile in levelModel.sourceTiles) {
            // The list is cleared for each source, so each walk starts only from that source's own
            // layers and not from leftovers of the previous source or the last move.
            tileConnectionLayers.Clear();
            CountDistance(tile);
        }

        CalculateGameplayTileData();

        return gameplayTileData;
    }

    public void ClearRecursiveCheck(bool rotated = true) {
        levelModel.ClearRecursiveCheck(rotated);
    }

    /// <summary>
    /// The method makes two passes: the first finds the largest layer distance and the second fills
    /// one bucket per distance. For example, one tile with layer distances -1, 0 and 2 gives
    /// maxDistance 2, so three lists are created and the tile lands in lists 0 and 2. If every
    /// distance is -1, the array has length 0.
    /// </summary>
    private void CalculateGameplayTileData() {
        gameplayTileData = new GameplayTileData();

        int maxDistance = -1;
        TileModel tile;
        for (int i = 0; i < levelModel.size.x; i++) {
            for (int j = 0; j < levelModel.size.y; j++) {
                tile = levelModel.GetTile(i, j);
                if (tile != null) {
                    foreach (var connectionLayer in tile.rotatedConnectionLayers) {
                        maxDistance = Mathf.Max(maxDistance, connectionLayer.distance);
                    }
                }
            }
        }
        gameplayTileData.tiles = new List<TileModel>[maxDistance + 1];

        for (int i = 0; i < maxDistance + 1; i++) {
            gameplayTileData.tiles[i] = new List<TileModel>();
        }
        
        for (int i = 0; i < levelModel.size.x; i++) {
            for (int j = 0; j < levelModel.size.y; j++) {
                tile = levelModel.GetTile(i, j);
                
                if (tile != null) {
                    foreach (var connectionLayer in tile.rotatedConnectionLayers) {
                        if (connectionLayer.distance >= 0) {
                            // A tile is added once per qualifying layer, so two layers at the same
                            // distance put it in that bucket twice.
                            gameplayTileData.tiles[connectionLayer.distance].Add(tile);
                        }
                    }
                }
            }
        }
    }

    private void HandleOldTileDirections(TileModel tile) {
        tileConnectionLayers.Clear();

        foreach (var connectionLayer in tile.rotatedConnectionLayers) {
            tileConnectionLayers.Add(connectionLayer.DeepClone());
        }
    }

    private void ClearDistance() {
        for (int i = 0; i < levelModel.size.x; i++) {
            for (int j = 0; j < levelModel.size.y; j++) {
                TileModel tile = levelModel.GetTile(i, j);
                if (tile != null) tile.SetDistance(-1);
            }
        }
    }

    /// <summary>
    /// The start tile gets distance 0. If it is a wifi tile, every wifi tile in the level gets
    /// distance 1. Each connection in the collected layers then passes distance 1 to a neighbour
    /// that connects back, and the count continues recursively from there.
    /// </summary>
    private void CountDistance(TileModel tile) {
        foreach (var connectionLayer in tile.rotatedConnectionLayers) {
            tileConnectionLayers.Add(connectionLayer.DeepClone());
        }

        tile.SetDistance(0);
        if (tile.tileType == TileType.Wifi) {
            foreach (var wifiTile in levelModel.wifiTiles) {
                wifiTile.RecursivelyCountDistance(1, Math.Point2D.zero);
            }
        }
        foreach (ConnectionLayer connectionLayer in tileConnectionLayers) {
            foreach (Math.Point2D direction in connectionLayer.connections) {
                TileModel neighbour =
                    levelModel.GetTileByPositionAndConnection(tile.position, direction);

                // The neighbour counts only if it has the reverse connection. For example,
                // direction (1,0) requires the neighbour to have (-1,0).
                if (neighbour != null && neighbour.HasConnection(direction.Opposite())) {
                    neighbour.RecursivelyCountDistance(1, direction.Opposite());
                }
            }
        }
    }

    /// <summary>
    /// The method counts the non-null tiles and keeps the existing tileIDOrder if its length
    /// already matches. Otherwise it rebuilds the order by walking from each source and then moves
    /// a destination to the end of the order.
    /// </summary>
    private void CheckAndBakeTileOrder() {
        int tileActualCount = 0;
        for (int i = 0; i < levelModel.size.x; i++) {
            for (int j = 0; j < levelModel.size.y; j++) {
                if (levelModel.GetTile(i, j) != null) {
                    tileActualCount += 1;
                }
            }
        }

        if (levelModel.tileIDOrder.Count == tileActualCount)
            return;

        ClearRecursiveCheck(false);

        levelModel.tileIDOrder = new List<int>();
        foreach (var sourceTile in levelModel.sourceTiles) {
            sourceTile.RecursivelyCalculateTileOrder(Math.Point2D.zero, levelModel.tileIDOrder);
        }

        if (levelModel.GetTile(levelModel.tileIDOrder.Last()).tileType != TileType.Destination) {
            int destinationID = 0;
            // The scan runs backward to find the latest destination in the order. For example,
            // with [3, 7, 5] where 7 is a destination, the scan stops at 7 and the order becomes
            // [3, 5, 7].
            for (int k = levelModel.tileIDOrder.Count - 1; k >= 0; k--) {
                destinationID = levelModel.tileIDOrder[k];
                if (levelModel.GetTile(destinationID).tileType == TileType.Destination)
                    break;
            }

            levelModel.tileIDOrder.Remove(destinationID);
            levelModel.tileIDOrder.Add(destinationID);
        }
    }

    /// <summary>
    /// Energy is recomputed from scratch on each call, so tiles cut off by a rotation lose energy.
    /// Every tile is de-energized before the sources re-energize the tiles they reach.
    /// </summary>
    private void Energize() {
        ClearRecursiveCheck(true);

        for (int i = 0; i < levelModel.size.x; i++) {
            for (int j = 0; j < levelModel.size.y; j++) {
                TileModel tile = levelModel.GetTile(i, j);
                if (tile != null) tile.Deenergize();
            }
        }

        foreach (SourceTileModel sourceTile in levelModel.sourceTiles) {
            sourceTile.RecursivelyEnergize();
        }
    }

    public bool CheckVictoryConditions() {
        // All returns true for an empty collection, so a level without destination tiles counts as
        // won on the first accepted move.
        return levelModel.destinationTiles.All(destinationTile => destinationTile.IsEnergized());
    }

    private void CalculatePoints() {
        int pointCount = 0;
        int starTilesCount = levelModel.starTiles.Count;

        // The first call seeds Points with (0, total). This lets the comparison below fire when
        // stars are already energized at the start.
        if (Points == null) Points = new Tuple<int, int>(pointCount, starTilesCount);

        for (int i = 0; i < levelModel.size.x; i++) {
            for (int j = 0; j < levelModel.size.y; j++) {
                TileModel tile = levelModel.GetTile(i, j);

                if (tile != null && tile.tileType == TileType.Star && tile.IsEnergized()) {
                    pointCount += 1;
                }
            }
        }

        // The event fires only when the energized count changes. For example, with 3 stars and 1
        // energized at start, Points goes from (0,3) to (1,3) and dispatches. A change in the
        // total alone does not fire it.
        if (Points.first != pointCount) {
            Points = new Tuple<int, int>(pointCount, starTilesCount);
            PointsChanged.Dispatch();
        }
    }
}
