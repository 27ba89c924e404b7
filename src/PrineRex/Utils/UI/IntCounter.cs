/*
 * Keeps a count and a total, and rewrites the label whenever either one is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Utils.UI
{
    /// <summary>
    /// Shows a count out of a total, as "Count/Total".
    /// </summary>
    public class IntCounter : MonoBehaviour
    {
        [SerializeField]
        private Text text;

        private int count;
        private int total;

        public int Count
        {
            get { return count; }
            set
            {
                count = value;
                Refresh();
            }
        }

        public int Total
        {
            get { return total; }
            set
            {
                total = value;
                Refresh();
            }
        }

        private void Refresh()
        {
            // Until either property is first set, the label keeps its existing text. With Count 3
            // and Total 10 it shows 3/10.
            text.text = count + "/" + total;
        }
    }
}
