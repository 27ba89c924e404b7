/*
 * Builds a random puzzle level from a seed. It draws a size, a source count and a color count,
 * grows paths recursively from each source across neighbouring cells, turns some standard tiles
 * into stars, clears tile colors and runs the validators; only then does it rotate the tiles at
 * random. All randomness goes through the global UnityEngine.Random state, which is seeded at the
 * start of Generate and reseeded from the clock at both exits. InitializeStructures resets the
 * per-run fields. Initialize must run before Generate so that parameters and validators exist.
 */
using System.Collections.Generic;
using UnityEngine;
using PrineRex.Utils.Math;
using System;

public class LevelGenerator
{
    LevelModel levelModel;
    LevelGeneratorParameters parameters;
    Point2D size;
    int sourceCount;
    float branchProbability;
    int branchCount;
    int colorCount;

    int tileID;

    /// <summary>
    /// Weighted picker for the next tile type. A type whose priority is 0 is never added, so it can
    /// never be drawn.
    /// </summary>
    ModularRandomizer<TileType> tileTypeRandomizer;
    /// <summary>
    /// Candidate cells per tile type for the current invoker. The lists are shared across recursion
    /// levels, so each read must follow a fresh FindPotentialTargets call for that invoker.
    /// </summary>
    Dictionary<TileType, List<Point2D>> potentialTargetsDictionary;
    List<LevelValidator> levelValidators;

    public LevelGenerator()
    {
        levelValidators = new List<LevelValidator>();
    }

    public void Initialize(LevelGeneratorParameters levelGeneratorParameters)
    {
        parameters = levelGeneratorParameters;
        InitializeValidators();
    }

    /// <summary>
    /// Returns null when any validator rejects the level. Seeding first means repeated calls with
    /// one seed draw the same sequence of random numbers.
    /// </summary>
    public LevelModel Generate(int seed)
    {
        InitializeRandomGenerator(seed);
        
        RandomBasicParameters();
        InitializeStructures();
        
        GeneratePaths();
        AddStars();

        InitializeTiles();

        if (!Validate(seed))
        {
            ResetRandomGenerator();
            return null;
        }

        // Rotation comes after validation, so the validators see the layout exactly as the paths
        // built it.
        RotateTiles();

        ResetRandomGenerator();
        return levelModel;
    }

    /// <summary>
    /// Reseeds from the milliseconds since 1970, wrapped into an int, so random calls made after
    /// generation do not replay the fixed-seed sequence.
    /// </summary>
    void ResetRandomGenerator()
    {
        DateTime epochStart = new DateTime(1970, 1, 1);
        DateTime currentTime = DateTime.Now;

        UnityEngine.Random.InitState((int)(long)((currentTime - epochStart).TotalMilliseconds));
    }

    void InitializeRandomGenerator(int seed)
    {
        UnityEngine.Random.InitState(seed);
    }

    void RandomBasicParameters()
    {
        // Int Range excludes its upper bound, hence the +1 on each maximum. y is drawn from x
        // upward: with minXSize 4, maxXSize 5 and maxYSize 7, a width of 5 gives a height of 5 to
        // 7.
        int x = UnityEngine.Random.Range(parameters.minXSize, parameters.maxXSize + 1);
        int y = UnityEngine.Random.Range(x, parameters.maxYSize + 1);
        size = new Point2D(x, y);
        sourceCount = UnityEngine.Random.Range(parameters.minSources, parameters.maxSources + 1);
        colorCount = UnityEngine.Random.Range(parameters.minColors, parameters.maxColors + 1);
    }

    void InitializeStructures()
    {
        levelModel = LevelFactory.CreateLevelModel(size);

        branchProbability = parameters.branchProbability;
        branchCount = 0;

        tileID = 0;

        tileTypeRandomizer = new ModularRandomizer<TileType>();
        // Standard is always added. The other types are added only when their priority is
        // positive, and Wifi is given a fixed drop of 1.0.
        tileTypeRandomizer.Add(TileType.Standard, 2, parameters.standardPriority, parameters.standardProbabilityDrop, true);
        if (parameters.multicolorPriority > 0)
        {
            tileTypeRandomizer.Add(TileType.Multicolor, parameters.maxMulticolor, parameters.multicolorPriority, parameters.multicolorProbabilityDrop);
        }

        if (parameters.forcedColorPriority > 0)
        {
            tileTypeRandomizer.Add(TileType.ForcedColor, parameters.maxForcedColor, parameters.forcedColorPriority, parameters.forcedColorProbabilityDrop);
        }
        if (parameters.wifiPriority > 0)
        {
            tileTypeRandomizer.Add(TileType.Wifi, parameters.maxWifi, parameters.wifiPriority, 1.0f);
        }

        tileTypeRandomizer.Initialize();

        // Every key is added even when its type is absent from the randomizer, so the dictionary
        // lookups below never miss.
        potentialTargetsDictionary = new Dictionary<TileType, List<Point2D>>();
        potentialTargetsDictionary.Add(TileType.Standard, new List<Point2D>());
        potentialTargetsDictionary.Add(TileType.Multicolor, new List<Point2D>());
        potentialTargetsDictionary.Add(TileType.ForcedColor, new List<Point2D>());
        potentialTargetsDictionary.Add(TileType.Wifi, new List<Point2D>());

    }

    void GeneratePaths()
    {
        List<int> colorList = new List<int>();

        for (int i = 0; i < sourceCount; i++)
        {
            // On a full board this returns Point2D.minusOne and the source is skipped, so a level
            // can get fewer sources than sourceCount.
            Point2D position = FindIsolatedPosition();

            if(position != Point2D.minusOne)
            {
                TileModel root = TileFactory.CreateTileModel(TileType.Source, tileID++, position, 0, null, levelModel);

                levelModel.AddTile(root);
                levelModel.tileIDOrder.Add(root.id);

                int colorIndex = UnityEngine.Random.Range(0, colorCount);

                // Raw color picks are renumbered from 1 in first-seen order. Picks 2, 0, 2 give
                // display colors 1, 2, 1, so the colors in use run from 1 up to the number of
                // distinct picks.
                if (!colorList.Contains(colorIndex))
                    colorList.Add(colorIndex);

                int displayIndex = colorList.IndexOf(colorIndex) + 1;
                root.connectionLayers.Add(new ConnectionLayer(displayIndex, displayIndex, null));

                RecursivelyGeneratePath(root, 1);
            }
        }
    }

    void RecursivelyGeneratePath(TileModel invoker, int pathCount)
    {
        // A path ends after maxPathLenght steps or on a finishProbability roll, and the tile where
        // it ends becomes a destination.
        if(pathCount >= parameters.maxPathLenght || UnityEngine.Random.Range(0f, 1f) <= parameters.finishProbability)
        {
            FinishPath(invoker);
            return;
        }

        if (!FindPotentialTargets(invoker))
        {
            FinishPath(invoker);
            return;
        }

        int branches = 1;

        // branchCount and branchProbability are shared by every path of this run. maxBranches
        // therefore caps the whole level, and each branch lowers the chance of the next by
        // branchProbabilityDrop.
        if (branchCount < parameters.maxBranches && UnityEngine.Random.Range(0f, 1f) <= branchProbability)
        {
            branchCount++;
            branchProbability -= parameters.branchProbabilityDrop;
            branches++;
        }

        for (int i = 0; i < branches; i++)
        {
            RandomizeTypePrepareConnectionsAndMoveForward(invoker, pathCount);

            if (i == branches - 1)
                break;

            // The first branch's recursion overwrote the shared candidate lists and may have
            // filled neighbouring cells, so candidates are searched again before the second
            // branch. If none remain, the second branch is dropped.
            if (!FindPotentialTargets(invoker))
                break;
        }
    }

    void FinishPath(TileModel finisher)
    {
        // Each layer's target becomes its current color, so the destination expects the color that
        // reached it.
        finisher.tileType = TileType.Destination;

        foreach (ConnectionLayer connectionLayer in finisher.connectionLayers) 
            connectionLayer.targetValue = connectionLayer.value;

        levelModel.destinationTiles.Add(finisher);
    }

    void RandomizeTypePrepareConnectionsAndMoveForward(TileModel invoker, int pathCount)
    {
        // Types with no candidate cell are muted so the draw can only return a type whose list is
        // non-empty. Unmuting right after keeps the mute from carrying into later draws.
        MuteImpossibleTileTypes();

        TileType tileType = tileTypeRandomizer.GetRandom();

        UnmuteTileTypes();

        int index = UnityEngine.Random.Range(0, potentialTargetsDictionary[tileType].Count);
        Point2D targetPoint2D = potentialTargetsDictionary[tileType][index];


        // connection points from the invoker to the target, and the new tile records its opposite,
        // which points back.
        Point2D connection = levelModel.GetConnectionBySourceAndDestination(invoker.position, targetPoint2D);

        Point2D oppositeConnection = connection.Opposite();
        List<Point2D> connectionList = new List<Point2D>();
        connectionList.Add(oppositeConnection);

        // The color comes from the invoker's last layer, which on a multicolor or wifi tile is the
        // layer this path added.
        int colorIndex = invoker.connectionLayers[invoker.connectionLayers.Count - 1].value;
        invoker.AddConnection(invoker.connectionLayers.Count - 1, connection);


        TileModel newInvoker = levelModel.GetTile(targetPoint2D);
        // An occupied target can only come from the Multicolor list. That tile becomes Multicolor
        // and gets a second layer for this path.
        if(newInvoker == null)
        {
            newInvoker = TileFactory.CreateTileModel(tileType, tileID++, targetPoint2D, 0, null, levelModel);
            levelModel.AddTile(newInvoker);
            levelModel.tileIDOrder.Add(newInvoker.id);
        }
        else
        {
            newInvoker.tileType = TileType.Multicolor;
        }

        // The new layer carries the color with a target of 0. A ForcedColor tile instead fixes its
        // target to that color.
        newInvoker.connectionLayers.Add(new ConnectionLayer(colorIndex, 0, connectionList));
        if (tileType == TileType.ForcedColor)
        {
            newInvoker.connectionLayers[newInvoker.connectionLayers.Count - 1].targetValue = colorIndex;
        }
        else if(tileType == TileType.Wifi)
        {
            // This search matches the one FindPotentialTargets ran for this cell, and Wifi could
            // only be drawn if that search found a spot.
            List<Point2D> possibleWifiPositions = FindPossibleWifiPositions(newInvoker.position);
            Point2D wifiPosition = possibleWifiPositions[UnityEngine.Random.Range(0, possibleWifiPositions.Count)];

            TileModel wifiInvoker;
            // The wifi partner is a separate tile of the same type. It holds a layer with the
            // color and no connections, and the path resumes from the partner, not from the tile
            // just placed.
            wifiInvoker = TileFactory.CreateTileModel(tileType, tileID++, wifiPosition, 0, null, levelModel);
            levelModel.AddTile(wifiInvoker);
            levelModel.tileIDOrder.Add(wifiInvoker.id);
            wifiInvoker.connectionLayers.Add(new ConnectionLayer(colorIndex, 0, null));

            newInvoker = wifiInvoker;
        }

        RecursivelyGeneratePath(newInvoker, pathCount + 1);
    }

    /// <summary>
    /// Refills the shared candidate lists for the invoker's neighbours. Returns whether any type
    /// has a candidate that the randomizer can still produce.
    /// </summary>
    bool FindPotentialTargets(TileModel invoker)
    {
        foreach (KeyValuePair<TileType, List<Point2D>> pair in potentialTargetsDictionary)
            pair.Value.Clear();
        List<Point2D> adjacentPositions = levelModel.GetAdjacentPositions(invoker.position);

        foreach (Point2D point in adjacentPositions)
        {
            Point2D connection = levelModel.GetConnectionBySourceAndDestination(invoker.position, point);
            // A direction the invoker already uses is skipped, so a path never runs twice along
            // the same link.
            if (LevelGeneratorUtils.HasTileConnection(invoker, connection)) 
                continue;

            TileModel tile = levelModel.GetTile(point);
            if(tile == null)
            {
                // An empty neighbour is a candidate for Standard and ForcedColor. It is one for
                // Wifi only if another cell can take the partner tile.
                potentialTargetsDictionary[TileType.Standard].Add(point);
                potentialTargetsDictionary[TileType.ForcedColor].Add(point);

                List<Point2D> wifiPositions = FindPossibleWifiPositions(point);
                if(wifiPositions.Count != 0)
                    potentialTargetsDictionary[TileType.Wifi].Add(point);
            }
            else if (tile.tileType == TileType.Standard)
            {
                // Only a standard tile can be entered a second time, and only when
                // IsMulticolorConnectionPossible allows it from the side facing the invoker.
                if (LevelGeneratorUtils.IsMulticolorConnectionPossible(tile, connection.Opposite()))
                    potentialTargetsDictionary[TileType.Multicolor].Add(point);
            }
        }

        foreach(KeyValuePair<TileType, List<Point2D>> pair in potentialTargetsDictionary)
        {
            if(pair.Value.Count > 0 && tileTypeRandomizer.CanBeRandomized(pair.Key))
                return true;
        }

        return false;
    }

    void MuteImpossibleTileTypes()
    {
        foreach(KeyValuePair<TileType, List<Point2D>> pair in potentialTargetsDictionary)
        {
            if (pair.Value.Count == 0)
                tileTypeRandomizer.Mute(pair.Key);
        }
    }

    void UnmuteTileTypes()
    {
        foreach (KeyValuePair<TileType, List<Point2D>> pair in potentialTargetsDictionary)
            tileTypeRandomizer.Unmute(pair.Key);
    }

    void InitializeTiles()
    {
        for (int x = 0; x < levelModel.size.x; x++)
        {
            for (int y = 0; y < levelModel.size.y; y++)
            {
                TileModel tile = levelModel.GetTile(x, y);
                if (tile != null)
                {
                    if (tile.tileType != TileType.Source)
                    {
                        foreach (ConnectionLayer connectionLayer in tile.connectionLayers)
                        {
                            // Every non-source layer loses its color, so the level starts with
                            // only the sources colored, and the winnable check runs from that
                            // start.
                            connectionLayer.value = 0;
                        }
                    }

                    tile.Initialize();
                }
                    
            }
        }
    }

    void RotateTiles()
    {
        for (int x = 0; x < levelModel.size.x; x++)
        {
            for (int y = 0; y < levelModel.size.y; y++)
            {
                TileModel tile = levelModel.GetTile(x, y);
                if (tile != null)
                {
                    // Each tile is turned from 0 up to one less than the number of DirectionTetra
                    // names.
                    int rotationCount = UnityEngine.Random.Range(0, Enum.GetNames(typeof(DirectionTetra)).Length);
                    for(int i = 0; i < rotationCount; i++)
                        tile.Rotate();
                }

            }
        }
    }

    private void AddStars()
    {
        List<TileModel> possibleStarTiles = new List<TileModel>();

        for (int x = 0; x < levelModel.size.x; x++)
        {
            for (int y = 0; y < levelModel.size.y; y++)
            {
                TileModel tile = levelModel.GetTile(x, y);
                // Only standard tiles qualify, so sources, destinations, multicolor and wifi tiles
                // never become stars.
                if (tile != null && tile.tileType == TileType.Standard)
                {
                    possibleStarTiles.Add(tile);
                }
            }
        }

        // Stars are drawn without repeats. When there are fewer standard tiles than starCount,
        // fewer stars are placed.
        for (int i = 0; i < parameters.starCount && possibleStarTiles.Count > 0; i++)
        {
            int index = UnityEngine.Random.Range(0, possibleStarTiles.Count);
            possibleStarTiles[index].tileType = TileType.Star;
            levelModel.starTiles.Add(possibleStarTiles[index]);
            possibleStarTiles.RemoveAt(index);
        }
    }

    void InitializeValidators()
    {
        // The validators run in this order and Validate stops at the first rejection, so a later
        // check never sees a level that an earlier one refused.
        levelValidators.Clear();
        levelValidators.Add(new LevelDimensionsValidator());
        levelValidators.Add(new LevelWinnableValidator());
        levelValidators.Add(new NotBannedSeedValidator());
        levelValidators.Add(new EmptyTilesValidator(parameters.maxEmptyTiles));
        levelValidators.Add(new StarNumberValidator(parameters.starCount));
        levelValidators.Add(new MulticolorDestinationsValidator());
        levelValidators.Add(new EmptyConnectionsValidator());
    }

    bool Validate(int seed)
    {
        foreach (LevelValidator levelValidator in levelValidators)
        {
            // The seed is passed as each validator's parameter.
            if (!levelValidator.Validate(levelModel, seed))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Prefers an empty cell that has as many adjacent positions as DirectionTetra has names, all
    /// of them empty. Failing that it takes any empty cell, and it returns Point2D.minusOne when no
    /// cell is empty.
    /// </summary>
    private Point2D FindIsolatedPosition()
    {
        List<Point2D> emptyPositions = levelModel.GetEmptyPositions();

        if (emptyPositions.Count == 0)
            return Point2D.minusOne;

        List<Point2D> adjacentPositions;
        List<Point2D> possiblePositions = new List<Point2D>();
        foreach (Point2D point in emptyPositions)
        {
            adjacentPositions = levelModel.GetAdjacentPositions(point);
            bool isolated = false;
            if(adjacentPositions.Count == Enum.GetNames(typeof(DirectionTetra)).Length)
            {
                isolated = true;
                foreach (Point2D possiblePoint in adjacentPositions)
                {
                    if (levelModel.GetTile(possiblePoint) != null)
                    {
                        isolated = false;
                        break;
                    }
                }
            }
            if (isolated)
                possiblePositions.Add(point);
        }

        if (possiblePositions.Count != 0)
            return possiblePositions[UnityEngine.Random.Range(0, possiblePositions.Count)];
        else
            return emptyPositions[UnityEngine.Random.Range(0, emptyPositions.Count)];
    }

    /// <summary>
    /// Returns the empty cells, other than excludedPosition, that have an empty neighbour other
    /// than excludedPosition. The i-- keeps the scan from skipping the element that shifts into a
    /// removed slot.
    /// </summary>
    private List<Point2D> FindPossibleWifiPositions(Point2D excludedPosition)
    {
        List<Point2D> possibleWifiPositions = new List<Point2D>();

        List<Point2D> emptyPositions = levelModel.GetEmptyPositions();
        for (int i = 0; i < emptyPositions.Count; i++) 
        {
            if(emptyPositions[i] == excludedPosition)
            {
                emptyPositions.RemoveAt(i);
                i--;
            }
        }

        if (emptyPositions.Count == 0)
            return possibleWifiPositions;

        foreach (Point2D emptyPosition in emptyPositions)
        {
            List<Point2D> adjacentPoints = levelModel.GetAdjacentPositions(emptyPosition);
            foreach (Point2D point in adjacentPoints)
            {
                if(point != excludedPosition && levelModel.GetTile(point) == null)
                {
                    possibleWifiPositions.Add(emptyPosition);
                    break;
                }
            }
        }

        return possibleWifiPositions;
    }
}
