/*
 * Static entry point that forwards seed requests to the single concrete generator instance.
 * Results come back through the static SeedFound event.
 */
using UnityEngine.Events;
using PrineRex.Utils.Behaviours;

namespace PrineRex.LevelBaker
{
	public abstract class AbstractLevelGeneratorWrapper : Singleton<AbstractLevelGeneratorWrapper>
	{
		public static UnityAction<int, int, int> SeedFound;

		protected abstract void _GenerateSeed(int levelID, int parametersID);

		public static void GenerateSeed(int levelID, int parametersID)
		{
			Instance._GenerateSeed(levelID, parametersID);
		}
	}
}
