/*
 * Arranges its active child stars on an arc and starts their animations. SetAnimation activates
 * the first totalStars children, animates the first stars of them with delays of initDelay plus
 * index times starDelay, and resets the rest. Refresh lays out the arc again every LateUpdate,
 * including in edit mode.
 */
using System.Collections.Generic;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Result
{
	[ExecuteInEditMode]
	public class ResultStars : TapView
	{
		[SerializeField]
		private float radius;
		[SerializeField]
		private float angle;
		[SerializeField]
		private float scale;

		private ResultStar[] starList;

		[Space]
		public float initDelay = 1f;
		public float starDelay = 0.35f;

		protected override void Awake()
		{
			starList = GetComponentsInChildren<ResultStar>();

			base.Awake();
		}

		private void LateUpdate()
		{
			Refresh();
		}

		public void SetAnimation(int stars, int totalStars)
		{
			for (var i = 0; i < starList.Length; ++i)
			{
				var star = starList[i];
				star.gameObject.SetActive(i < totalStars);

				if (i < stars)
					star.Animate(i, initDelay + i * starDelay);
				else
					star.Reset();
			}

			Refresh();
		}

		private void Refresh()
		{
			var activeElements = GetActiveElements();
			// Centres the arc on -90 degrees. Example: with 3 active stars and angle 20, the
			// offset is -110, giving angles -110, -90 and -70. The middle star sits at the origin,
			// unrotated and at scale 1. The side stars drop slightly, tilt by 20 degrees and
			// shrink by 20 times scale.
			var offsetAngle = (0.5f * (1f - activeElements.Count)) * angle - 90;

			for (var i = 0; i < activeElements.Count; i++)
			{
				var child = transform.GetChild(i);
				var elemAngle = offsetAngle + i * angle;
				var radians = Mathf.Deg2Rad * elemAngle;
				var x = radius * Mathf.Cos(radians);
				var y = -radius - radius * Mathf.Sin(radians);
				child.localPosition = new Vector2(x, y);
				child.rotation = Quaternion.AngleAxis(-elemAngle - 90, Vector3.forward);
				child.localScale = Vector3.one * (1 - scale * Mathf.Abs(elemAngle + 90));
			}
		}

		private List<Transform> GetActiveElements()
		{
			var list = new List<Transform>();

			for (var i = 0; i < transform.childCount; i++)
				if (transform.GetChild(i).gameObject.activeInHierarchy)
					list.Add(transform.GetChild(i));

			return list;
		}
	}
}
