/*
 * Tests the level generator, the level validators, the gameplay model and level serialization.
 * FirstLevel searches seeds for a level the generator accepts, and returns that level with its
 * seed so a test can regenerate it. AddTile and Layer build tiny hand-made grids tile by tile.
 * Test parallelization is turned off for the whole assembly because the tests touch static state,
 * such as Unity's Random and AppHost.
 */
using System.Linq;
using PrineRex.Utils.Math;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PuzzleTests
{
    /// <summary>
    /// Seeds are tried from `from` up to `from + maxSeedPerLevel - 1`, and Generate gives null for
    /// a seed that yields no level. For example, with `from` 100 and maxSeedPerLevel 10, seeds 100
    /// to 109 are tried and the test fails only if all of them give null. A maxSeedPerLevel of 0
    /// tries no seed and always throws.
    /// </summary>
    static (LevelModel level, int seed) FirstLevel(LevelGeneratorParameters p, int from)
    {
        var generator = new LevelGenerator();
        generator.Initialize(p);
        for (int seed = from; seed < from + p.maxSeedPerLevel; seed++)
        {
            var level = generator.Generate(seed);
            if (level != null)
                return (level, seed);
        }
        throw new Xunit.Sdk.XunitException("no seed gave a level");
    }

    /// <summary>
    /// The tile is added to the level before Initialize runs, so initialization sees it already
    /// placed in its level.
    /// </summary>
    static TileModel AddTile(LevelModel level, TileType type, int id, int x, int y, params ConnectionLayer[] layers)
    {
        var tile = TileFactory.CreateTileModel(type, id, new Point2D(x, y), 0, layers.ToList(), level);
        level.AddTile(tile);
        tile.Initialize();
        return tile;
    }

    /// <summary>
    /// An empty connections list gives a layer that links nowhere, which EmptyConnectionsValidator
    /// rejects further down.
    /// </summary>
    static ConnectionLayer Layer(int value, int target, params Point2D[] connections)
    {
        return new ConnectionLayer(value, target, connections.ToList());
    }

    [Fact]
    public void GeneratedLevelPassesEveryValidatorAndRepeatsForItsSeed()
    {
        var p = AppHost.Parameters();
        var (level, seed) = FirstLevel(p, 0);

        // Generating again from the found seed must describe the same level, while starting one
        // seed later must give a different one.
        Assert.Equal(AppHost.Describe(level), AppHost.Describe(FirstLevel(p, seed).level));
        Assert.NotEqual(AppHost.Describe(level), AppHost.Describe(FirstLevel(p, seed + 1).level));
        // The Random.value read after regenerating must differ from the one read before, so
        // generation must not leave Unity's shared random state repeating the earlier value.
        float afterFirst = Random.value;
        System.Threading.Thread.Sleep(5);
        FirstLevel(p, seed);
        Assert.NotEqual(afterFirst, Random.value);

        // Rotate steps a tile's rotation modulo 4, so this loop turns every tile until it wraps
        // back to 0 before the validators check the level.
        foreach (var tile in AppHost.Tiles(level))
            while (tile.rotation != 0)
                tile.Rotate();
        var validators = new LevelValidator[] { new LevelDimensionsValidator(), new LevelWinnableValidator(), new NotBannedSeedValidator(),
            new EmptyTilesValidator(p.maxEmptyTiles), new StarNumberValidator(p.starCount), new MulticolorDestinationsValidator(), new EmptyConnectionsValidator() };
        // The validator's type name is the failure message, so a failed assertion names the rule
        // the level broke.
        Assert.All(validators, v => Assert.True(v.Validate(level, seed), v.GetType().Name));
    }

    [Fact]
    public void PathStopsAtItsMaximumLength()
    {
        var p = AppHost.Parameters();
        // With a path length of 2, no early finish, no branches and no special tiles or stars,
        // each source grows exactly two tiles. Three sources would therefore give 6 tiles.
        p.maxPathLenght = 2; p.finishProbability = 0f; p.maxBranches = 0;
        p.multicolorPriority = 0f; p.forcedColorPriority = 0f; p.wifiPriority = 0f; p.starCount = 0;
        var level = FirstLevel(p, 0).level;

        Assert.Equal(2 * level.sourceTiles.Count, AppHost.Tiles(level).Count);
    }

    [Fact]
    public void TurningEveryTileIntoPlaceWinsTheLevel()
    {
        var level = FirstLevel(AppHost.Parameters(), 100).level;
        var model = new GameplayModel(level);
        model.Initialize();
        int moves = 0, pointChanges = 0;
        model.MoveCompleted += data => moves++;
        model.PointsChanged += () => pointChanges++;

        // Only tiles that are out of place get turned, and the generated level must start with at
        // least one such tile and not be won yet.
        var wrong = AppHost.Tiles(level).Where(t => !t.IsProperlyRotated()).ToList();
        Assert.NotEmpty(wrong);
        Assert.False(model.CheckVictoryConditions());
        foreach (var tile in wrong)
        {
            Assert.False(model.gameplayWon);
            int rotation = tile.rotation;
            // One input turns a tile a quarter step; for example, rotation 3 becomes (3 + 1) % 4 =
            // 0.
            model.HandlePlayerInput(tile.id);
            Assert.Equal((rotation + 1) % 4, tile.rotation);
            // The loop also stops on a win, because the level can be won before every listed tile
            // reaches its proper rotation.
            while (!tile.IsProperlyRotated() && !model.gameplayWon)
                model.HandlePlayerInput(tile.id);
        }

        Assert.True(model.gameplayWon);
        Assert.True(level.destinationTiles.All(t => t.IsEnergized()));
        // Every tile that was turned adds at least one completed move, and the first points value
        // must equal the number of star tiles.
        Assert.True(moves >= wrong.Count);
        Assert.Equal(level.starTiles.Count, model.Points.first);
        Assert.True(pointChanges > 0 || level.starTiles.Count == 0);

        // The win animation counts distances from each source's own sides, not the last tapped tile's.
        var small = new LevelModel(new Point2D(2, 2));
        // This is a 2x2 grid with the source at (0,1) facing east and the destination at (1,1)
        // facing south. The standard tile at (0,0) faces north and is never part of the source's
        // path.
        AddTile(small, TileType.Source, 0, 0, 1, Layer(1, 1, Point2D.E));
        var destination = AddTile(small, TileType.Destination, 1, 1, 1, Layer(0, 1, Point2D.S));
        var apart = AddTile(small, TileType.Standard, 2, 0, 0, Layer(0, 0, Point2D.N));
        model = new GameplayModel(small);
        model.Initialize();
        // A single turn of the destination is enough to link it to the source and win the level.
        model.HandlePlayerInput(destination.id);
        Assert.True(model.gameplayWon);
        Assert.DoesNotContain(model.GetSourceToDestinationData().tiles, tiles => tiles.Contains(apart));
    }

    [Fact]
    public void SerializedLevelLoadsBackTheSame()
    {
        var level = FirstLevel(AppHost.Parameters(), 300).level;

        SerializedLevelModel serialized = LevelFactory.SerializeLevelModel(level);
        // The level round-trips through JsonUtility text, so the test covers only the fields that
        // JsonUtility writes and reads.
        var loaded = LevelFactory.CreateLevelModel(JsonUtility.FromJson<SerializedLevelModel>(JsonUtility.ToJson(serialized)));

        Assert.Equal(level.size, loaded.size);
        Assert.Equal(AppHost.Describe(level), AppHost.Describe(loaded));
    }

    [Fact]
    public void EachValidatorRejectsALevelThatBreaksItsRule()
    {
        // A 2x1 grid fails the dimensions check even though its source and destination face each
        // other.
        var wide = new LevelModel(new Point2D(2, 1));
        AddTile(wide, TileType.Source, 0, 0, 0, Layer(1, 1, Point2D.E));
        AddTile(wide, TileType.Destination, 1, 1, 0, Layer(0, 1, Point2D.W));
        Assert.False(new LevelDimensionsValidator().Validate(wide));

        // In this 1x2 grid the source at (0,0) faces east, off the grid, so the destination above
        // it is unreachable.
        var cut = new LevelModel(new Point2D(1, 2));
        AddTile(cut, TileType.Source, 0, 0, 0, Layer(1, 1, Point2D.E));
        AddTile(cut, TileType.Destination, 1, 0, 1, Layer(0, 1, Point2D.S));
        Assert.False(new LevelWinnableValidator().Validate(cut));
        // Pointing the source north aims it at (0,1). Initialize has to run again after editing a
        // layer for the validator to see the change.
        cut.GetTile(0, 0).connectionLayers[0].connections[0] = Point2D.N;
        cut.GetTile(0, 0).Initialize();
        Assert.True(new LevelWinnableValidator().Validate(cut));


        // One tile in a 3x3 grid leaves 8 empty cells, so a limit of 8 fails and a limit of 9
        // passes, meaning the limit must exceed the empty count.
        var sparse = new LevelModel(new Point2D(3, 3));
        AddTile(sparse, TileType.Standard, 0, 1, 1, Layer(0, 0, Point2D.N));
        Assert.False(new EmptyTilesValidator(8).Validate(sparse));
        Assert.True(new EmptyTilesValidator(9).Validate(sparse));
        // The star count must match exactly: no star fails a count of 1, one star passes it, and
        // after PopTile removes the star a count of 0 passes.
        Assert.False(new StarNumberValidator(1).Validate(sparse));
        AddTile(sparse, TileType.Star, 1, 0, 0, Layer(0, 0, Point2D.E));
        Assert.True(new StarNumberValidator(1).Validate(sparse));
        sparse.PopTile(0, 0);
        Assert.True(new StarNumberValidator(0).Validate(sparse));

        var crossing = new LevelModel(new Point2D(1, 1));
        // A destination whose two layers have different targets fails the multicolor check.
        AddTile(crossing, TileType.Destination, 0, 0, 0, Layer(0, 1, Point2D.N, Point2D.S), Layer(0, 2, Point2D.E, Point2D.W));
        Assert.False(new MulticolorDestinationsValidator().Validate(crossing));

        var loose = new LevelModel(new Point2D(1, 1));
        // A layer with no connections fails the check. Sparse passes because each of its layers
        // has at least one connection.
        AddTile(loose, TileType.Wifi, 0, 0, 0, Layer(1, 0));
        Assert.False(new EmptyConnectionsValidator().Validate(loose));
        Assert.True(new EmptyConnectionsValidator().Validate(sparse));
    }
}
