/*
 * Handles a hint toggle request. The toggle is free when the hint was already used on this level;
 * otherwise it is charged through the economy, and if payment fails the no-currency window opens
 * and the hint stays unchanged.
 */
using PrineRex.Economy;
using PrineRex.Marketplace;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace PrineRex.Gameplay
{
	public class ToggleHintCommand : TapCommand
	{
		[Inject]
		private EconomyModel economyModel;
		
		[Inject]
		private HintsModel hintsModel;

		[Inject]
		private WindowFactory windowFactory;

		public override void Execute()
		{
			if(hintsModel.WasHintActivated)
			{
				hintsModel.ToggleHint();
			}
			else
			{
				if(economyModel.TryUseHint())
				{
					hintsModel.ToggleHint();
				}
				else
				{
					windowFactory.CreateWindow<NoCurrencyWindow>().Show();
				}
			}
		}
	}
}
