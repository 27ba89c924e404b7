/*
 * Shows a pack's collected and total stars in a counter that is visible only when the pack is
 * unlocked and has at least one star. Every setter funnels into the three-argument SetData,
 * passing the counter's current values for whatever it does not change.
 */
using PrineRex.Utils.UI;
using UnityEngine;

namespace PrineRex.LevelPacks {

    public class LevelPackStars : MonoBehaviour {

        [SerializeField]
        private IntCounter counter;

        private bool unlocked;

        public void SetData(int stars, int totalStars, bool unlocked) {
            gameObject.SetActive(totalStars > 0);
            counter.Count = stars;
            counter.Total = totalStars;
            this.unlocked = unlocked;
            gameObject.SetActive(unlocked && totalStars > 0);
        }

        public void SetStars(int stars) {
            SetData(stars, counter.Total, unlocked);
        }

        public void SetTotalStars(int totalStars) {
            SetData(counter.Count, totalStars, unlocked);
        }

        public void SetData() {
            SetData(0, 0, unlocked);
        }

        public void SetUnlocked(bool unlocked) {
            SetData(counter.Count, counter.Total, unlocked);
        }

    }

}
