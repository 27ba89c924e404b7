/*
 * Shows one wheel slot's prize amount as text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Spin
{
    public class SpinPrize : MonoBehaviour
    {
        [SerializeField]
        private Text prizeText;

        public void SetPrize(int prize)
        {
            prizeText.text = prize.ToString();
        }
    }
}
