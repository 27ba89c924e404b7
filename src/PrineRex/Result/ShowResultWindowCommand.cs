/*
 * Waits TApi.resultDelay seconds, then creates and shows the result window unless a ResultWindow
 * was shown during the wait. It detects such a window through WindowShownSignal.
 */
using System.Collections;
using PrineRex.Api;
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Result
{
	public class ShowResultWindowCommand : TapCommand
	{
		[Inject]
		private WindowFactory windowFactory;
		[Inject]
		private WindowShownSignal windowShown;

		private bool resultShown;

		public override void Execute()
		{
			windowShown.AddListener(OnWindowShown);

			CoroutineManager.StartCoroutine(ShowResultCor());
		}

		private void OnWindowShown(Window window)
		{
			if (window is ResultWindow)
				resultShown = true;
		}

		private IEnumerator ShowResultCor()
		{
			// Retain keeps the command alive while the coroutine runs. Release comes only after
			// the listener is removed.
			Retain();
			yield return new WaitForSeconds(TApi.resultDelay);

			if (!resultShown)
				windowFactory.CreateWindow<ResultWindow, ResultWindowConstructor>().Show(0);
			
			windowShown.RemoveListener(OnWindowShown);
			Release();
		}
	}
}
