/*
 * Base that calls RefreshLayout whenever the screen size differs from the last size seen. The
 * check runs in LateUpdate, both in play mode and in the editor.
 */
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    [ExecuteInEditMode]
    public abstract class LayoutBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Both start at 0, so the first LateUpdate triggers a refresh.
        /// </summary>
        private int width;
        private int height;

        private void LateUpdate()
        {
            if (CheckResolutionChanged())
            {
                RefreshAndApplyChanges();
            }
        }

        protected virtual void RefreshAndApplyChanges()
        {
            RefreshLayout();

            // The size is recorded after RefreshLayout, so an override of RefreshAndApplyChanges
            // that skips base would refresh every frame.
            width = Screen.width;
            height = Screen.height;
        }

        protected virtual bool CheckResolutionChanged()
        {
            return width != Screen.width || height != Screen.height;
        }

        protected abstract void RefreshLayout();
    }
}
