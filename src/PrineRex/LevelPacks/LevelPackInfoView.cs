/*
 * Renders one pack's summary card: number, title, level counter and progress bar, star counter,
 * background tint, medal and gift. SetData supplies the fixed totals and must run before the
 * progress setters, because the bar and medal compare against them. The live setters store their
 * values and redraw, but lock, medal and gift redraws are skipped while refresh is paused.
 * Unpausing replays all three from the stored fields, so changes made during the pause appear
 * together.
 */
using PrineRex.Strange;
using PrineRex.Utils.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks {

    public class LevelPackInfoView : TapView {

        [SerializeField]
        private LevelPackNumber levelPackNumber;

        [SerializeField]
        private Text title;

        [SerializeField]
        private IntCounter levelsCounter;

        [SerializeField]
        private LevelPackStars stars;

        [SerializeField]
        private Image background;

        [SerializeField]
        private Image progressBar;

        [SerializeField]
        private LevelPackMedal medal;

        [SerializeField]
        private GameObject gift;

        [SerializeField]
        private Color disabledColor = Color.white;

        private Color backgroundColor;
        private bool unlocked;

        private int levelsCompleted;
        private int starsCollected;
        private int totalLevels;
        private int totalStars;

        private bool refreshPaused;

        public void SetData(int packID, string title, int totalLevels, int totalStars, Color backgroundColor) {
            this.totalLevels = totalLevels;
            this.totalStars = totalStars;

            // The number widget shows the pack ID plus one, and PackID reads it back minus one, so
            // the widget holds the only copy of the ID; for example, ID 0 shows as 1.
            levelPackNumber.SetNumber(packID + 1);
            this.title.text = title;

            levelsCounter.Total = totalLevels;

            stars.SetTotalStars(totalStars);

            this.backgroundColor = backgroundColor;
        }

        public void SetLevelsCompleted(int numLevels) {
            this.levelsCompleted = numLevels;
            this.levelsCounter.Count = numLevels;
            // Fraction of completed levels, e.g. 3 of 12 gives 0.25. Relies on SetData having set
            // Total first; with zero levels this divides by zero.
            progressBar.fillAmount = (numLevels) / (float)levelsCounter.Total;

            RefreshMedal();
            RefreshGift();
        }

        public void SetStarsCollected(int numStars) {
            this.starsCollected = numStars;
            stars.SetStars(numStars);

            RefreshMedal();
            RefreshGift();
        }

        public void SetUnlocked(bool unlocked) {
            this.unlocked = unlocked;
            RefreshUnlocked();
        }

        public void SetActive(bool active) {
            levelPackNumber.SetActive(active);
        }

        public int PackID {
            get {
                return levelPackNumber.GetNumber() - 1;
            }
        }

        public void SetRefreshPaused(bool paused) {
            refreshPaused = paused;
            if(!refreshPaused) {
                RefreshUnlocked();
                RefreshMedal();
                RefreshGift();
            }
        }

        private void RefreshUnlocked() {
            if(refreshPaused) {
                return;
            }

            stars.SetUnlocked(unlocked);
            levelPackNumber.SetUnlocked(unlocked);
            // A locked pack uses a colour 20% of the way from disabledColor to its own background
            // colour, which keeps a faint hint of the pack colour.
            background.color = unlocked ? backgroundColor : Color.Lerp(disabledColor, backgroundColor, 0.2f);
        }

        private void RefreshMedal() {
            if(refreshPaused) {
                return;
            }
            // Gold needs every level and every star, silver needs every level with some stars
            // missing, and anything else gets none; for example, 12/12 levels and 30/36 stars give
            // silver. A pack with 0 total stars gets gold as soon as its levels are done.
            if(levelsCompleted >= totalLevels) {
                if(starsCollected >= totalStars) {
                    medal.SetMedalType(LevelPackMedalType.Gold);
                } else {
                    medal.SetMedalType(LevelPackMedalType.Silver);
                }
            } else {
                medal.SetMedalType(LevelPackMedalType.None);
            }
        }

        private void RefreshGift() {
            if(refreshPaused) {
                return;
            }
            if(gift != null) {
                gift.SetActive(levelsCompleted < totalLevels);
            }
        }
		
    }

}
