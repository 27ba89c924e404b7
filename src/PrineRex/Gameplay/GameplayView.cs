/*
 * Shows the gameplay scene's camera output on a raw image and routes input through that camera.
 * Refresh binds to the camera found after a scene load, and Activate and Deactivate record the tab
 * state so a later Refresh applies it.
 */
using PrineRex.Tab;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Gameplay
{
	[RequireComponent(typeof(GameplayRaycaster))]
	public class GameplayView : TabView
	{
		[SerializeField]
		private RawImage rawImage;

		private GameplayCamera gameplayCamera;
		private bool isActive = true;

		public void Refresh()
		{
			gameplayCamera = FindObjectOfType<GameplayCamera>();

			if(gameplayCamera == null)
			{
				Debug.LogError("[Gameplay] GameplayCamera not found. Make sure to add this script to the main camera inside Gameplay scene.");
				return;
			}

			// Applies the last recorded tab state, so a camera that loads while the tab is hidden
			// stays off.
			if(isActive)
			{
				gameplayCamera.Activate();
			}
			else
			{
				gameplayCamera.Deactivate();
			}
			
			gameplayCamera.Refresh();

			GetComponent<GameplayRaycaster>().SetTargetRaycaster(gameplayCamera.Raycaster);
			rawImage.texture = gameplayCamera.RenderTexture;
			// White, so the texture is shown untinted.
			rawImage.color = Color.white;
		}

		public override void Activate()
		{
			isActive = true;
			
			if(gameplayCamera != null)
			{
				gameplayCamera.Activate();
			}
			
			base.Activate();
		}

		public override void Deactivate()
		{
			isActive = false;
			
			if(gameplayCamera != null)
			{
				gameplayCamera.Deactivate();
			}
			
			base.Deactivate();
		}
	}
}
