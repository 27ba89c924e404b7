using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Tab
{
    /// <summary>
    /// The backdrop of the active tab toggle: it grows in when shown, and turns to the gameplay
    /// colour while the Gameplay tab is current.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class TabActiveBg : MonoBehaviour
    {
        [SerializeField]
        private Color gameplayColor = new Color(1f, 1f, 1f, 0.2f);

        // Taken at the first mode change, after the theme colour is applied.
        private Color? normalColor;

        public void Show()
        {
            transform.DOKill();
            transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
        }

        public void Hide()
        {
            transform.DOKill();
            transform.DOScale(0f, 0.2f);
        }

        public void SetGameplayMode(bool isGameplay)
        {
            Image image = GetComponent<Image>();
            if (normalColor == null)
            {
                normalColor = image.color;
            }
            image.DOColor(isGameplay ? gameplayColor : normalColor.Value, 0.2f);
        }
    }
}
