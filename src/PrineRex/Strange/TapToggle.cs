using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Strange
{
    /// <summary>
    /// On/off graphic: the target shows the active colour when on and the inactive one when off.
    /// </summary>
    public class TapToggle : MonoBehaviour
    {
        [SerializeField]
        private Graphic target;

        [SerializeField]
        private Color activeColor = Color.white;

        [SerializeField]
        private Color inactiveColor = new Color(0.5f, 0.5f, 0.5f);

        private bool active;

        public void SetActive(bool active)
        {
            this.active = active;
            Refresh();
        }

        public void SetActiveColor(Color color)
        {
            activeColor = color;
            Refresh();
        }

        private void Refresh()
        {
            target.color = active ? activeColor : inactiveColor;
        }
    }
}
