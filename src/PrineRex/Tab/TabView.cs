/*
 * Shows or hides a tab page by switching its Canvas and GraphicRaycaster, which the attribute
 * makes sure are present.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Tab
{
    [RequireComponent(typeof(Canvas), typeof(GraphicRaycaster))]
    public class TabView : View
    {
        public TabType tabType;

        public int Index
        {
            // The page's position among its siblings.
            get { return GetComponent<RectTransform>().GetSiblingIndex(); }
        }

        public virtual void Activate()
        {
            // Toggling these components instead of the GameObject keeps the page alive while it
            // stops drawing and receiving hits.
            GetComponent<Canvas>().enabled = true;
            GetComponent<GraphicRaycaster>().enabled = true;
        }

        public virtual void Deactivate()
        {
            GetComponent<Canvas>().enabled = false;
            GetComponent<GraphicRaycaster>().enabled = false;
        }
    }
}
