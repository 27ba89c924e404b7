/*
 * Asset holding the ranges, weights and limits that LevelGenerator reads for one kind of level.
 * Maximum counts are inclusive, because the generator adds 1 to each Range upper bound. The
 * wrapper selects an asset by its id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelGeneratorParameters", menuName = "Game/MapGeneratorParameters")]
public class LevelGeneratorParameters : ScriptableObject {

	public byte id;

    [Space]
    public int minXSize;
    public int maxXSize, maxYSize;

    [Space]
    public int minSources, maxSources;

    [Space]
    public int minPathLength;
    public int maxPathLenght;
    public float finishProbability;

    [Space]
    public float branchProbability, branchProbabilityDrop;
    public int maxBranches;

    [Space]
    public int minColors, maxColors;

    [Space]
    public float standardPriority;
    public float standardProbabilityDrop;

    [Space]
    public float multicolorPriority;
    public float multicolorProbabilityDrop;
    public int maxMulticolor;

    [Space]
    public float forcedColorPriority;
    public float forcedColorProbabilityDrop;
    public int maxForcedColor;

    [Space]
    public float wifiPriority;
    public int maxWifi;

    [Space]
    public int starCount;

    [Space]
    public int maxEmptyTiles;

    /// <summary>
    /// Size of the block of consecutive seeds that the wrapper tries for each level number.
    /// </summary>
    [Space]
    public int maxSeedPerLevel;
}
