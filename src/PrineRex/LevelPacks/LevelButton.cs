using DG.Tweening;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PrineRex.LevelPacks {

    public class LevelButton : TapButton {

        [SerializeField]
        private Text levelNumber;

        [SerializeField]
        private LevelButtonStars stars;

        [SerializeField]
        private GameObject lockGO;

        [SerializeField]
        private GameObject activeGO;

        public event UnityAction OnRefresh;

        public int PackID { get; private set; }

        public int LevelID { get; private set; }

        /// <summary>
        /// Raises OnRefresh, so a pooled button's mediator refreshes for its new level.
        /// </summary>
        public void SetData(int packID, int levelID, int totalStars) {
            PackID = packID;
            LevelID = levelID;
            levelNumber.text = (levelID + 1).ToString();
            stars.SetTotalStars(totalStars);

            OnRefresh.Dispatch();
        }

        /// <summary>
        /// A locked level shows the lock instead of its number.
        /// </summary>
        public void SetUnlocked(bool unlocked) {
            levelNumber.gameObject.SetActive(unlocked);
            lockGO.SetActive(!unlocked);
        }

        /// <summary>
        /// Highlights the level being played.
        /// </summary>
        public void SetActive(bool active) {
            activeGO.SetActive(active);
        }

        public void SetStars(int stars) {
            this.stars.SetCollectedStars(stars);
        }

        public void AnimateShow() {
            transform.DOKill();
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }

    }

}
