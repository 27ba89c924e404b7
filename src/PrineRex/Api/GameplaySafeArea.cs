/*
 * After each frame's updates, publishes this RectTransform's world rect, offset by relativeTo's
 * world position, as TApi.SafeArea.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;

namespace PrineRex.Api
{
	public class GameplaySafeArea : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private RectTransform relativeTo;

		#endregion

		#region Methods

		void LateUpdate()
		{
			Apply();
		}

		void Apply()
		{
			var rect = MyTransform.GetWorldRect();
			// For example, an own rect at (100, 200) with relativeTo at (0, 50) yields position
			// (100, 150).
			rect.position -= relativeTo.GetWorldRect().position;
			TApi.SafeArea = rect;
		}

		#endregion

		#region Properties

		RectTransform MyTransform
		{
			get { return GetComponent<RectTransform>(); }
		}

		#endregion
	}
}
