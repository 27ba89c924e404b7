using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Utils.UI
{
    /// <summary>
    /// Shows a count out of a total, as "Value1/Value2".
    /// </summary>
    public class IntCounter : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        private int value1;
        private int value2;

        public int Value1
        {
            get { return value1; }
            set
            {
                value1 = value;
                Refresh();
            }
        }

        public int Value2
        {
            get { return value2; }
            set
            {
                value2 = value;
                Refresh();
            }
        }

        private void Refresh()
        {
            text.text = value1 + "/" + value2;
        }
    }
}
