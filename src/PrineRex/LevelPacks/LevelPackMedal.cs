/*
 * Shows a pack's medal as a sprite in an Image that is disabled for None, and plays a bounce
 * scale-in whenever the medal type changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks {
    
    public class LevelPackMedal : MonoBehaviour {

        [SerializeField]
        private Image container;

        [SerializeField]
        private Sprite silver;

        [SerializeField]
        private Sprite gold;

        /// <summary>
        /// Starts as Gold, so the None set in Awake counts as a change and goes through the scale
        /// path, leaving currentType as None afterwards.
        /// </summary>
        private LevelPackMedalType currentType = LevelPackMedalType.Gold;

        private void Awake() {
            SetMedalType(LevelPackMedalType.None);
        }

        public void SetMedalType(LevelPackMedalType medalType) {
            container.enabled = medalType != LevelPackMedalType.None;

            switch (medalType) {
                case LevelPackMedalType.Silver:
                    container.sprite = silver;
                    break;
                case LevelPackMedalType.Gold:
                    container.sprite = gold;
                    break;
            }

            // Setting the same type again leaves the scale alone and does not replay the bounce.
            if(currentType != medalType) {
                transform.localScale = Vector3.zero;
                transform.DOScale(Vector3.one, 0.35f).SetEase(Ease.OutBounce);
            }

            currentType = medalType;
        }

    }

}
