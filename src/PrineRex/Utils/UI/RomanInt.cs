/*
 * Converts its value to Roman numerals by greedy subtraction and writes the result to the label
 * each time the value is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Utils.UI
{
    /// <summary>
    /// Shows a number in Roman numerals.
    /// </summary>
    public class RomanInt : MonoBehaviour
    {
        /// <summary>
        /// Paired by index with numerals and ordered from largest to smallest, with subtractive
        /// pairs such as 900 and 4 included.
        /// </summary>
        private static readonly int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        private static readonly string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

        [SerializeField]
        private Text text;

        private int value;

        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                string roman = string.Empty;
                int rest = value;
                for (int i = 0; i < values.Length; i++)
                {
                    // Each value is taken as often as it fits, so 1994 becomes M, CM, XC, IV,
                    // giving MCMXCIV. Zero or a negative number gives an empty string.
                    for (; rest >= values[i]; rest -= values[i])
                    {
                        roman += numerals[i];
                    }
                }
                text.text = roman;
            }
        }
    }
}
