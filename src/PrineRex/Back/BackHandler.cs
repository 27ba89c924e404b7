/*
 * Lets a TapButton answer the back key. Enabled handlers register with BackManager, which orders
 * them by canvas depth and calls Back on the topmost one. Back fires the button's click only if
 * the button is interactable.
 */
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;


namespace PrineRex.Back
{
    [RequireComponent(typeof(TapButton))]
    public class BackHandler : MonoBehaviour
    {
        public virtual void Back()
        {
            if(TapButton.Interactable)
            {
				TapButton.OnClick.Dispatch();
            }
        }


        private void OnEnable()
        {
            BackManager.RegisterHandler(this);
        }


        private void OnDisable()
        {
            BackManager.RemoveHandler(this);
        }


        private int GetAbsoluteDepth()
        {
            return GetComponent<CanvasRenderer>().absoluteDepth;
        }


        /// <summary>
        /// Sorts by descending depth: depths 12 and 5 give Compare(h5, h12) = 7, so h12 comes
        /// first. A CanvasRenderer must be present on the same object.
        /// </summary>
        public static int Compare(BackHandler h1, BackHandler h2)
        {
            return h2.GetAbsoluteDepth() - h1.GetAbsoluteDepth();
        }


        private TapButton TapButton
        {
            get { return GetComponent<TapButton>(); }
        }
    }
}
