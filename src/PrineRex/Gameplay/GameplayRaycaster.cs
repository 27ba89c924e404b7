/*
 * Canvas raycaster that first casts through another raycaster set from outside, then appends this
 * canvas's own hits.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PrineRex.Gameplay
{
	public class GameplayRaycaster : GraphicRaycaster
	{
		private BaseRaycaster raycaster;
 
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			// Until a target is set, no hits are reported at all, not even from this canvas.
			if(raycaster == null || !enabled)
			{
				return;
			}

			raycaster.Raycast(eventData, resultAppendList);
			base.Raycast (eventData, resultAppendList);
		}

		public void SetTargetRaycaster(BaseRaycaster raycaster)
		{
			this.raycaster = raycaster;
		}
	}
}
