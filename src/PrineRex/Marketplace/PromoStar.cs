/*
 * Shows a multiplier badge only for values above 1; for example 2 shows "2x", while 1 hides the
 * badge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class PromoStar : MonoBehaviour
    {
        [SerializeField] private Text textField;
        
        public void SetValue(float value)
        {
            gameObject.SetActive(value > 1);
            textField.text = value + "x";
        }
    }
}
