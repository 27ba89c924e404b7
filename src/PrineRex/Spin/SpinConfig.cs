/*
 * Config asset for the prize wheel. It holds the weighted prize list, the fixed indices for the
 * first spins, the number of free level spins, the chance a level spin is offered, and the seconds
 * before the first daily spin.
 */
using System.Collections.Generic;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Spin
{
    [CreateAssetMenu(fileName = nameof(SpinConfig), menuName = "PrineRex/" + nameof(SpinConfig))]
    public class SpinConfig : AbstractConfig
    {
        public List<SpinPrizeData> prizes;
        public List<int> ftueIndices;
        public int numFreeLevelSpins;
        public float levelSpinProbability;
        public float firstDailySpinDelay = 120f;

        public int[] GetPrizesArray()
        {
            int[] prizesArray = new int[prizes.Count];
            for (int i = 0; i < prizesArray.Length; i++)
            {
                prizesArray[i] = prizes[i].prize;
            }
            return prizesArray;
        }
    }

    [System.Serializable]
    public class SpinPrizeData
    {
        public int prize;
        public int weight;
    }
}
