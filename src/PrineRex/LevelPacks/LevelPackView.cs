/*
 * Animates the panel for an opened pack and lays out its level buttons. Show places the panel
 * above a given screen height and records that local Y as endY, then tweens it up to startY, half
 * the rect's height, while scaling and fading in. Hide tweens it back down past endY, shrinks and
 * fades it, and deactivates the object at the end. Level buttons are appended to a list that the
 * mediator empties, and they are parented one per frame while scrolling is disabled.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks {
    
    [RequireComponent(typeof(CanvasGroup))]
    [RequireComponent(typeof(LevelPackInfoView))]
    public class LevelPackView : TapView {

        [SerializeField]
        private Transform levelButtonsContainer;

        [SerializeField]
        private ScrollRect scrollRect;

        [SerializeField]
        private GameObject gift;

        /// <summary>
        /// Filled by SetLevelButtons and emptied by LevelPackMediator through LevelButtons; nothing
        /// in this class clears it.
        /// </summary>
        private readonly List<LevelButton> levelButtons = new List<LevelButton>();

        // Shown by default
        private bool isShown = true;
        private bool isPackCompleted;

        private float startY {
            get {
                return RectTransform.rect.height / 2;
            }
        }

        private float endY;

        private Sequence hideSeq;

        public void Show(float posY, bool animate = true) {
            if (isShown) {
                Hide(animate: false);
            }
            // A hide still running is finished at once, so its end cannot deactivate this show.
            hideSeq?.Kill(true);
            
            gameObject.SetActive(true);

            GetComponent<CanvasGroup>().alpha = 0;

            var pos = (Vector2)RectTransform.position;
            // Starts 400 canvas units above the tapped button, multiplied by the canvas scale
            // factor to give a world-space offset.
            pos.y = posY + RectTransform.GetParentCanvas().scaleFactor * 400;
            
            RectTransform.position = pos;
            
            endY = RectTransform.localPosition.y;

            RectTransform.localScale = Vector3.one * 0.6f;

            float distance = Mathf.Abs(startY - endY);
            // Duration grows with travel distance: 0.3 s plus 0.00003 s per unit, so 1000 units
            // gives 0.33 s. When animate is false, every tween below is zero-length.
            float duration = animate ? GetDuration(distance) : 0;

            var showSeq = DOTween.Sequence();
            showSeq.Join(RectTransform.DOLocalMoveY(startY, 0.8f * duration).SetEase(Ease.InOutQuart));

            float scaleDur = 0.5f * duration;
            // The scale overshoots to 1.1 plus a small distance term over the first half, then
            // settles back to 1 with OutBack over the second half; the move itself takes 80% of
            // the duration.
            showSeq.Join(RectTransform.DOScale(1.1f + distance * 0.0001f, scaleDur).SetEase(Ease.OutCirc));
            showSeq.Insert(scaleDur, RectTransform.DOScale(1f, scaleDur).SetEase(Ease.OutBack));

            showSeq.Insert(0, GetComponent<CanvasGroup>().DOFade(1, scaleDur));

            isShown = true;
        }

        // Returns true if result was actually hiding; returns false if result was not hiding (because the view
        // was not shown)
        public bool Hide(bool animate = true) {
            if (!isShown) {
                return false;
            }

            float distance = Mathf.Abs(startY - endY);
            float duration = animate ? GetDuration(distance) : 0;

            hideSeq = DOTween.Sequence();
            // The panel ends 100 units below endY, so it drops slightly past where Show started
            // it.
            hideSeq.Join(RectTransform.DOLocalMoveY(endY - 100, duration).SetEase(Ease.InOutQuart));
            hideSeq.Join(RectTransform.DOScale(1.1f + distance * 0.0001f, 0.6f * duration));
            hideSeq.Insert(0.6f * duration, RectTransform.DOScale(0.6f, 0.4f * duration));
            hideSeq.Insert(0.7f * duration, GetComponent<CanvasGroup>().DOFade(0, 0.3f * duration));

            // Without animation the object is deactivated at once, rather than waiting for the
            // zero-length sequence to complete.
            if (animate) {
                hideSeq.OnComplete(OnHide);
            } else {
                OnHide();
            }

            isShown = false;

            return true;
        }

        private static float GetDuration(float distance) {
            return distance * 0.00003f + 0.3f;
        }

        public void SetPackCompleted(bool packCompleted) {
            this.isPackCompleted = packCompleted;
        }
        
        public void SetLevelButtons(LevelButton[] buttons) {
            levelButtons.AddRange(buttons);
            // Ends any earlier layout pass, so only one coroutine walks the list at a time.
            StopAllCoroutines();
            StartCoroutine(SetLevelButtonsCor());
        }

        private IEnumerator SetLevelButtonsCor() {
            gift.SetActive(false);
            scrollRect.enabled = false;
            foreach (var button in levelButtons) {
                button.transform.SetParent(levelButtonsContainer);
                button.transform.localScale = Vector3.one;
                button.AnimateShow();
                // Waiting one frame per button staggers the start of the show animations.
                yield return 0;
            }
            gift.SetActive(!isPackCompleted);
            // Moves the gift to the last sibling slot, so it sits after all the level buttons.
            gift.transform.SetSiblingIndex(int.MaxValue);
            scrollRect.enabled = true;
        }

        private void OnHide() {
            gameObject.SetActive(false);
        }

        public List<LevelButton> LevelButtons {
            get {
                return levelButtons;
            }
        }

        public LevelPackInfoView LevelPackInfo {
            get {
                return GetComponent<LevelPackInfoView>();
            }
        }

        public RectTransform RectTransform {
            get {
                return GetComponent<RectTransform>();
            }
        }

    }

}
