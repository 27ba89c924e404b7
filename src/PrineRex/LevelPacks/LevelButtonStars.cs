/*
 * Picks the sprite for a level button's star image from two numbers, the level's star capacity and
 * the stars collected, and applies it to the Image on the same object. Each setter stores its
 * number and redraws at once, so the two can be set in either order. Any pair without a matching
 * sprite, such as a capacity of 0 or 4 or more stars than capacity, falls back to the empty
 * sprite, which is also made fully transparent.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks {

    // Used to specify image states based on total stars and current stars
    [RequireComponent(typeof(Image))]
    public class LevelButtonStars : MonoBehaviour {

        [SerializeField]
        private Sprite empty;

        // totalStars = 1 -> stars ranges between [0, 1]
        [SerializeField]
        private Sprite variant0;
        [SerializeField]
        private Sprite variant1;

        // totalStars = 2 -> stars ranges between [0, 2]
        [SerializeField]
        private Sprite variant00;
        [SerializeField]
        private Sprite variant10;
        [SerializeField]
        private Sprite variant11;

        // totalStars = 3 -> stars ranges between [0, 3]
        [SerializeField]
        private Sprite variant000;
        [SerializeField]
        private Sprite variant100;
        [SerializeField]
        private Sprite variant110;
        [SerializeField]
        private Sprite variant111;

        private int stars;

        private int totalStars;

        public void SetTotalStars(int totalStars) {
            this.totalStars = totalStars;
            Refresh();
        }

        public void SetCollectedStars(int stars) {
            this.stars = stars;
            Refresh();
        }

        private void Refresh() {
            Sprite sprite = GetSprite();
            Image.sprite = sprite;
            Image.SetAlpha(sprite == empty ? 0 : 1);
        }

        private Sprite GetSprite() {
            // Example: totalStars 3 with stars 2 returns variant110, while totalStars 2 with stars
            // 3 matches no inner case, breaks out and reaches the empty fallback.
            switch (totalStars) {
                case 1:
                    switch (stars) {
                        case 0: return variant0;
                        case 1: return variant1;
                    }
                    break;
                case 2:
                    switch (stars) {
                        case 0: return variant00;
                        case 1: return variant10;
                        case 2: return variant11;
                    }
                    break;
                case 3:
                    switch (stars) {
                        case 0: return variant000;
                        case 1: return variant100;
                        case 2: return variant110;
                        case 3: return variant111;
                    }
                    break;
            }

            return empty;
        }

        /// <summary>
        /// Looked up on each access; the RequireComponent attribute keeps an Image on the object.
        /// </summary>
        private Image Image {
            get {
                return GetComponent<Image>();
            }
        }

    }

}
