/*
 * Owns one LevelGenerator and runs it with a parameters asset chosen by id. It either tries a
 * single seed synchronously or searches a block of seeds across frames. A successful search is
 * announced through the static LevelGenerationComplete event and SeedFound.Dispatch.
 */
using System.Collections;
using System.Collections.Generic;
using PrineRex.LevelBaker;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

public class LevelGeneratorWrapper : AbstractLevelGeneratorWrapper
{
    private LevelGenerator levelGenerator;

    [SerializeField]
    private List<LevelGeneratorParameters> generatorParameters;

    public static UnityAction<LevelModel, int> LevelGenerationComplete;

    private void Awake()
    {
        levelGenerator = new LevelGenerator();
    }

    static LevelGeneratorWrapper Instance
    {
        get
        {
            return Singleton<AbstractLevelGeneratorWrapper>.Instance as LevelGeneratorWrapper;
        }
    }

    private LevelGeneratorParameters GetParameters(int id)
    {
        foreach (LevelGeneratorParameters generatorParameter in generatorParameters)
        {
            if (generatorParameter.id == id)
                return generatorParameter;
        }

        // An id with no matching asset falls back to the first asset in the list.
        return generatorParameters[0];
    }

    protected override void _GenerateSeed(int levelID, int parametersID)
    {
        GenerateLevel(levelID, parametersID);
    }

    /// <summary>
    /// Tries exactly one seed and returns null when the validators reject it.
    /// </summary>
    public static LevelModel GeneratePrebakedLevel(int seed, int parametersID)
    {
        Instance.levelGenerator.Initialize(Instance.GetParameters(parametersID));
        return Instance.levelGenerator.Generate(seed);
    }

    public static void GenerateLevel(int levelNumber, int parametersID = 0)
    {
        Instance.levelGenerator.Initialize(Instance.GetParameters(parametersID));
        Instance.StartCoroutine(Instance.GenerateCoroutine(levelNumber, Instance.GetParameters(parametersID)));
        
    }

    private IEnumerator GenerateCoroutine(int levelNumber, LevelGeneratorParameters parameters)
    {
        LevelModel levelModel = null;
        // Seeds run from levelNumber × maxSeedPerLevel upward, one per frame. Level 3 with
        // maxSeedPerLevel 100 tries 300 to 399, so different level numbers use disjoint blocks of
        // seeds.
        for (int i = 0; i < parameters.maxSeedPerLevel; i++)
        {
            levelModel = levelGenerator.Generate(levelNumber * parameters.maxSeedPerLevel + i);
            if (levelModel != null)
            {
                Debug.Log("Level number: " + levelNumber + " Iteration count: " + (i + 1) + " Seed: " + (levelNumber * parameters.maxSeedPerLevel + i));

                if(LevelGenerationComplete != null)
                    LevelGenerationComplete(levelModel, levelNumber * parameters.maxSeedPerLevel + i);

                SeedFound.Dispatch(parameters.id, levelNumber * parameters.maxSeedPerLevel + i, parameters.starCount);
                yield break;
            }
            else
                yield return 0;
        }

        // Reached only when every seed in the block was rejected.
        throw new System.Exception("Seed per level count exceeded!");
    }
}
