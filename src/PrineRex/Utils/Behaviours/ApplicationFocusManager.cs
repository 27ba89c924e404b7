/*
 * Forwards OnApplicationFocus to one stored handler on the singleton. The static property reads
 * and writes that handler through Instance, so touching it finds or creates the singleton. Plain
 * assignment replaces any earlier handler.
 */
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine.Events;

namespace PrineRex.Utils.Behaviours
{
    public class ApplicationFocusManager : Singleton<ApplicationFocusManager> {

        private UnityAction<bool> FocusChanged;

        public static UnityAction<bool> ApplicationFocusChanged { 
            set { Instance.FocusChanged = value; }
            get { return Instance.FocusChanged; }
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            ApplicationFocusChanged.Dispatch(hasFocus);
        }
    }
}
